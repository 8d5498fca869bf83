/*
 * Charts weight progress over time for exercises flagged IsInChart, with a second view model for
 * choosing those exercises. Refresh runs on a pool thread at Start and on each CompletedWorkout or
 * Exercise change message. It rebuilds _DataPoints for each charted exercise from completed
 * workout items, then raises Model. Model builds a new OxyPlot PlotModel on every read from
 * _DataPoints and the stored date range. ProgressVisible is true while a refresh runs, and during
 * that time Model returns an empty plot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralsavik.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace RBT.Core.ViewModels
{
    public class ProgressViewModel : BaseViewModel
    {
        private readonly ICompletedWorkoutService CompletedWorkoutService;
        private readonly ICompletedWorkoutItemService CompletedWorkoutItemService;
        private readonly IExerciseService ExerciseService;

        public override string Title
        {
            get { return Strings.Progress; }
        }

        /// <summary>
        /// True while Refresh is building data; see the lock in Refresh.
        /// </summary>
        bool _ProgressVisible;

        /// <summary>
        /// Date range of the charted items, used as the x-axis bounds; both stay at today until a
        /// refresh finds items.
        /// </summary>
        private DateTime _minDate = DateTime.Today;
        private DateTime _maxDate = DateTime.Today;
        /// <summary>
        /// Maps each exercise id to its (date, mean weight) points; only Refresh fills it.
        /// </summary>
        private Dictionary<string, List<DataPoint>> _DataPoints = new Dictionary<string, List<DataPoint>>();

        public ProgressViewModel()
        {
            CompletedWorkoutService = Mvx.Resolve<ICompletedWorkoutService>();
            CompletedWorkoutItemService = Mvx.Resolve<ICompletedWorkoutItemService>();
            ExerciseService = Mvx.Resolve<IExerciseService>();

            SubscribeModel<CompletedWorkout>(OnModelChanged);
            SubscribeModel<Exercise>(OnModelChanged);

            ProgressVisible = false;

            AddMenuItem(Strings.Settings, "", Settings, true);
        }

        private void OnModelChanged()
        {
           System.Threading.Tasks.Task.Run(() =>
            {
                Refresh();
            });
        }

        public PlotModel Model
        {
            get
            {
                PlotModel model = new PlotModel();
                // Returns an empty plot while a refresh is in progress.
                if (ProgressVisible)
                    return model;
                var dateAxis = new DateTimeAxis {Position = AxisPosition.Bottom};
                model.Axes.Add(dateAxis);
                var linAxis = new LinearAxis {Position = AxisPosition.Left, AbsoluteMinimum = 0};
                linAxis.TickStyle = TickStyle.None;
                linAxis.MajorGridlineStyle = LineStyle.Solid;
                model.Axes.Add(linAxis);
                model.LegendPosition = LegendPosition.TopLeft;
                model.PlotAreaBorderColor = OxyColors.White;

                dateAxis.AxislineStyle = LineStyle.Solid;
                dateAxis.AbsoluteMinimum = DateTimeAxis.ToDouble(_minDate);
                // The axis range stops one day after the last workout date.
                dateAxis.AbsoluteMaximum = DateTimeAxis.ToDouble(_maxDate.AddDays(1));
                var charExos = ExerciseService.All.Where(exo => exo.IsInChart);
                foreach (var exo in charExos)
                {
                    // Exercises with fewer than two points get no series, since with
                    // MarkerType.None a single point would draw nothing.
                    if (_DataPoints.ContainsKey(exo.Id) && _DataPoints[exo.Id].Count >= 2)
                    {
                        var series = new LineSeries
                        {
                            Title = exo.Name,
                            StrokeThickness = 3,
                            MarkerSize = 4,
                            MarkerStroke = OxyColors.White,
                            MarkerType = MarkerType.None,
                        };
                        series.Points.AddRange(_DataPoints[exo.Id]);
                        model.Series.Add(series);
                    }
                }

                linAxis.IsZoomEnabled = false;
                linAxis.IsPanEnabled = false;
                return model;
            }
        }

        public bool ProgressVisible
        {
            get { return _ProgressVisible; }
            set
            {
                _ProgressVisible = value;
                RaisePropertyChanged(() => ProgressVisible);
            }
        }

        public override async void Start()
        {
            base.Start();
            await WaitForSyncContext();

            // Refresh runs off the calling thread; its result reaches the view through the Model
            // change it raises.
            System.Threading.Tasks.Task.Run(() =>
            {
                Refresh();
            });
        }

        void Refresh()
        {
            // ProgressVisible doubles as the busy flag that stops overlapping refreshes; it is
            // checked and set under a lock, so two refreshes on pool threads cannot both pass.
            lock (_DataPoints)
            {
                if (ProgressVisible)
                    return;
                ProgressVisible = true;
            }
            try
            {
                var charExos = ExerciseService.All.Where(exo => exo.IsInChart);

                List<string> idsToCharts = new List<string>();
                // Each chart exercise gets an empty list first, so the loop below can add points
                // without checking for the key.
                _DataPoints.Clear();
                foreach (var exo in charExos)
                {
                    idsToCharts.Add(exo.Id);
                    _DataPoints.Add(exo.Id, new List<DataPoint>());
                }

                // Keeps only items of charted exercises, sorted by their workout's date.
                var items = CompletedWorkoutItemService.All.Where(item => idsToCharts.Contains(item.ExerciseId)).ToList().OrderBy(i => i.Workout.Date).ToList();

                Dictionary<string, CompletedWorkoutItem> lastItems = new Dictionary<string, CompletedWorkoutItem>();
                // The last fetched workout is reused while consecutive items share its id.
                string lastWorkoutId = "";
                CompletedWorkout workout = null;
                Dictionary<string, bool> isUnchanged = new Dictionary<string, bool>();
                foreach (var item in items)
                {
                    CompletedWorkoutItem previous = null;
                    if (lastItems.TryGetValue(item.ExerciseId, out previous))
                    {
                        lastItems[item.ExerciseId] = item;
                        // Any difference of 0.01 or more in MinWeight or MaxWeight counts as a
                        // change. Unchanged items add no point but still become the exercise's
                        // last item, so a later change starts from the end of the flat run.
                        if (System.Math.Abs(item.MinWeight - previous.MinWeight) < 0.01 && System.Math.Abs(item.MaxWeight - previous.MaxWeight) < 0.01)
                        {
                            isUnchanged[item.ExerciseId] = true;
                            continue;
                        }
                        isUnchanged[item.ExerciseId] = false;
                    }
                    else
                        lastItems.Add(item.ExerciseId, item);

                    if (item.CompletedWorkoutId != lastWorkoutId)
                    {
                        lastWorkoutId = item.CompletedWorkoutId;
                        workout = CompletedWorkoutService.Get(item.CompletedWorkoutId);
                    }

                    // On a change, the previous item's point is added before the new one, drawing
                    // the flat stretch up to the last unchanged workout. Example: weight 20 on Jan
                    // 1 and Jan 8, then 25 on Jan 15, gives (Jan 1, 20), (Jan 8, 20), (Jan 15,
                    // 25).
                    if (previous != null)
                        _DataPoints[item.ExerciseId].Add(new DataPoint(DateTimeAxis.ToDouble(CompletedWorkoutService.Get(previous.CompletedWorkoutId).Date), ((previous.MinWeight + previous.MaxWeight) / 2f)));

                    // The y value is the midpoint of MinWeight and MaxWeight, so 20 and 30 plot at
                    // 25.
                    _DataPoints[item.ExerciseId].Add(new DataPoint(DateTimeAxis.ToDouble(workout.Date), ((item.MinWeight + item.MaxWeight) / 2f)));
                }

                // Only exercises with at least two items have an entry. Those whose last item
                // repeated the previous weight get a final point at that item's date, so the line
                // reaches their latest workout.
                foreach (string id in isUnchanged.Keys)
                {
                    if (isUnchanged[id])
                        _DataPoints[id].Add(new DataPoint(DateTimeAxis.ToDouble(CompletedWorkoutService.Get(lastItems[id].CompletedWorkoutId).Date), ((lastItems[id].MinWeight + lastItems[id].MaxWeight) / 2f)));
                }

                if (items.Count > 0)
                {
                    // Taken from the first and last sorted items; with no items the previous range
                    // is kept.
                    _minDate = CompletedWorkoutService.Get(items.First().CompletedWorkoutId).Date;
                    _maxDate = CompletedWorkoutService.Get(items.Last().CompletedWorkoutId).Date;
                }

                ProgressVisible = false;
                // Only a successful pass raises Model; on an exception the flag is cleared and no
                // Model change is raised.
                RaisePropertyChanged(() => Model);
            }
            catch (Exception)
            {
                ProgressVisible = false;
            }
        }

        public IMvxCommand Settings
        {
            get { return ShowViewModelCommand<ProgressSettingsViewModel>(); }
        }
    }

    public class ProgressSettingsViewModel
        : BaseViewModel
    {
        public override string Title
        {
            get { return Strings.Settings; }
        }

        private IExerciseService ExerciseService { get; }
        public ProgressSettingsViewModel()
        {
            ExerciseService = Mvx.Resolve<IExerciseService>();
        }

        public List<ExerciseGroup> ExerciseGroups
        {
            get { return ExerciseGroup.AllGroups(); }
        }

        public List<Exercise> Exercises
        {
            get { return ExerciseService.All; }
        }

        /// <summary>
        /// Edits made on the bound Exercise objects are passed to ExerciseService.Update as one
        /// list when the view model stops, not as each one is made.
        /// </summary>
        public override void Stop()
        {
            base.Stop();

            var exos = new List<Exercise>(Exercises);
            ExerciseService.Update(exos, true);
        }
    }
}
