/*
 * Drives the live workout screen. Start launches a background loop that calls Update(time) about
 * every 33 ms with the milliseconds actually elapsed. Update advances a phase machine whose state
 * (started, rest, changing sides, paused, Count, CurrentSet, TotalTime) lives in IWorkoutService,
 * and AdjustLayout maps that state onto bindable titles, colors and the progress maximum. Count is
 * in milliseconds for timed phases and in reps × 1000 for rep exercises, always on the same scale
 * as MaxValue. Rep exercises advance on an accelerometer rep or a tap through RadialProgressClick.
 * Start subscribes to rep and watch events and Stop removes them.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Threading.Tasks;
using Ralsavik.Core;
using MvvmCross.Platform.UI;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.IoC;
using Ralsavik.Watch;
using MvvmCross.Platform.Platform;
using System.Runtime.CompilerServices;

namespace RBT.Core.ViewModels
{
// ReSharper disable once UnusedMember.Global
    public class WorkoutViewModel : BaseViewModel
    {
        /// <summary>
        /// One-shot flag set by NotifyUser; the next UpdatePebble adds a vibrate entry and clears
        /// it.
        /// </summary>
        private bool MustVibrate;

        private readonly IAccelTreatmentService AccelTreament;

        /// <summary>
        /// Stays null when no watch service can be resolved, and every watch call checks for that.
        /// </summary>
        private readonly IWatchCentral _watchCentral;

        private readonly ISoundPlayer _soundPlayer;

        private readonly IUserService _userService;

        private readonly IWorkoutService _workoutService;

        public override string Title
        {
            get
            {
                // TotalTime is in milliseconds, e.g. 125000 gives min 2 and sec "05", so the title
                // is "2:05".
                var min = (int)(_workoutService.TotalTime / 60000D);
                var sec = ((int)(_workoutService.TotalTime / 1000D % 60)).ToString("00");
                return min + ":" + sec;
            }
        }

        /// <summary>
        /// Holds the running update loop so Start never starts a second one; the loop sets it back
        /// to null when it exits.
        /// </summary>
        private Task _updateTask;

        private int _countdown = 10000; //modifiable countdown time = 10 seconds

        private int _maxValue;
        /// <summary>
        /// Target that Count runs up to in the current phase: a time in milliseconds, or reps ×
        /// 1000 for a rep exercise.
        /// </summary>
        public int MaxValue
        {
            get { return _maxValue; }
            set
            {

                if (_maxValue != value)
                {
                    SetProperty(ref _maxValue, value);
                }
            }
        }

        private string _mainTitle;
        public string MainTitle
        {
            get { return _mainTitle; }
            set
            {
                if (_mainTitle != value)
                {
                    SetProperty(ref _mainTitle, value);
                }
            }
        }

        private string _subTitle;
        public string Subtitle
        {
            get { return _subTitle; }
            set
            {
                if (_subTitle != value)
                {
                    SetProperty(ref _subTitle, value);
                }
            }
        }

        private bool _isSubtitleVisible;
        public bool IsSubtitleVisible
        {
            get { return _isSubtitleVisible; }
            set
            {
                if (_isSubtitleVisible != value)
                {
                    SetProperty(ref _isSubtitleVisible, value);
                }
            }
        }

        private bool _isSetVisible;
        public bool IsSetVisible
        {
            get { return _isSetVisible; }
            set
            {
                if (_isSetVisible != value)
                {
                    SetProperty(ref _isSetVisible, value);
                }
            }
        }

        private int _nbSets;
        public int NbSets
        {
            get { return _nbSets; }
            set
            {
                if (_nbSets != value)
                {
                    SetProperty(ref _nbSets, value);
                    // SetString is built from NbSets, so it is raised here too.
                    RaisePropertyChanged(() => SetString);
                }
            }
        }

        private MvxColor _progressColor;
        public MvxColor ProgressColor
        {
            get { return _progressColor; }
            set
            {
                if (_progressColor != value)
                    SetProperty(ref _progressColor, value);
            }
        }

        /// <summary>
        /// Blue is used for the countdown, rests and side changes, green while an exercise runs;
        /// pause overrides both with red.
        /// </summary>
        private readonly MvxColor MainBlue = new MvxColor(59, 167, 255, 255);
        private readonly MvxColor Green = new MvxColor(31, 224, 54, 255);

        public WorkoutViewModel()
        {
            _soundPlayer = Mvx.Resolve<ISoundPlayer>();
            _userService = Mvx.Resolve<IUserService>();
            AccelTreament = Mvx.Resolve<IAccelTreatmentService>();

            _workoutService = Mvx.Resolve<IWorkoutService>();

            //recollect watch event
            Mvx.TryResolve(out _watchCentral);

            _updateTask = null;
        }

        public bool IsPro => _userService.IsPro;

        public Exercise Exercise => _workoutService.CurrentWorkout?.CurrentWorkoutItem?.Exercise;
        public string Image => _workoutService.CurrentWorkout?.CurrentWorkoutItem?.Exercise?.BigImage;
        public string PositionText => _workoutService.CurrentWorkout?.CurrentWorkoutItem?.Exercise?.PositionText;

        /// <summary>
        /// Writes go straight to the service. The loop sets the service directly, so this change
        /// notification fires only for writes made through the property.
        /// </summary>
        public bool IsRest
        {
            get { return _workoutService.IsRest; }
            set
            {
                if (_workoutService.IsRest != value)
                {
                    _workoutService.IsRest = value;
                    RaisePropertyChanged(() => IsRest);
                }

            }
        }

        /// <summary>
        /// Last countdown value sent to the watch. It starts at -1 so the first computed value
        /// always differs and is sent.
        /// </summary>
        private int CurrentCountWatch = -1;

        public int Count
        {
            get { return _workoutService.Count; }
            set
            {
                if (_workoutService.Count != value)
                {
                    _workoutService.Count = value;
                    RaisePropertyChanged(() => Count);
                }

            }
        }

        public int CurrentSet
        {
            get { return _workoutService.CurrentSet; }
            set
            {
                if (_workoutService.CurrentSet != value)
                {
                    _workoutService.CurrentSet = value;
                    // A change here raises SetString, the only property that shows the set.
                    RaisePropertyChanged(() => SetString);
                }
            }
        }

        public string SetString
        {
            get { return $"{Strings.Set}{CurrentSet}{Strings.Of}{NbSets}"; }
        }

        public int Progress
        {
            // The set passed is one lower than CurrentSet, e.g. 0 during set 1.
            get { return _workoutService.CurrentWorkout.GetProgress(_workoutService.TotalTime, CurrentSet - 1); }
        }

        public string Calories
        {
            // Count is left out before the start and during rests, so countdown or rest time never
            // adds calories; CurrentSet - 1 is passed as the set.
            get { return _workoutService.CurrentWorkout.GetCaloriesBurned(_workoutService.WorkoutStarted && !_workoutService.IsRest ? Count : 0, CurrentSet - 1) + " " + Strings.cal; }
        }

        /// <summary>
        /// Reset is offered only while paused in an active timed exercise.
        /// </summary>
        public bool ShowReset =>
            _workoutService.IsPaused
            && !_workoutService.IsRest
            && _workoutService.WorkoutStarted
            && _workoutService.CurrentWorkout.CurrentWorkoutItem.IsTimed;

        public override async void Start()
        {
            base.Start();
            // The services' events are held only while this screen runs, so the screen of a
            // finished workout no longer counts reps or takes watch presses.
            AccelTreament.RepDone += AccelTreament_RepDone;
            if (_watchCentral != null)
                _watchCentral.DataReceived += _watchCentral_DataReceived;
            // The workout state is read only after the restore wait.
            await WaitForRestore();

            // A workout that has not started and has no current item gets its first item. A
            // restored one in progress only needs NbSets copied back, since the other counters
            // live in the service.
            if (!_workoutService.WorkoutStarted && _workoutService.CurrentWorkout.CurrentWorkoutItem == null)
                StartNextExercise();
            else if (_workoutService.CurrentWorkout.CurrentWorkoutItem != null)
                NbSets = _workoutService.CurrentWorkout.CurrentWorkoutItem.NbSets;
            // The loop runs on a pool thread; a loop still running from an earlier Start is
            // reused.
            if (_updateTask == null)
                _updateTask = Task.Run(() =>
                {
                    Update();
                });
            // Every binding is refreshed at once, since the restored state may differ from all
            // cached values.
            RaiseAllPropertiesChanged();
        }

        private async void Update()
        {
            // Elapsed time is measured between ticks rather than assumed to be 33 ms, so slow
            // ticks do not slow the timers. The loop runs while IsStarted is true.
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            var lastElapsed = stopWatch.ElapsedMilliseconds;
            while (IsStarted)
            {
                Update(stopWatch.ElapsedMilliseconds - lastElapsed);
                lastElapsed = stopWatch.ElapsedMilliseconds;
                AdjustLayout();
                await Task.Delay(33);
            }
            _updateTask = null;
        }

        public override void Stop()
        {
            base.Stop();
            // Only the events are removed here; the update loop ends once IsStarted is false.
            AccelTreament.RepDone -= AccelTreament_RepDone;
            if (_watchCentral != null)
                _watchCentral.DataReceived -= _watchCentral_DataReceived;
        }

        //Events

        private void AccelTreament_RepDone(object sender, EventArgs e)
        {
            // Each rep adds 1000 so Count is compared to NbReps × 1000. With 12 reps MaxValue is
            // 12000: after the first rep the watch count is (11000 / 1000) + 1 = 12, and the
            // twelfth rep reaches 12000 and ends the set as a tap would.
            Count += 1000;
            CurrentCountWatch = (int)((MaxValue - Count) / 1000f) + 1;
            UpdatePebble();
            if (Count >= MaxValue) RadialProgressClick.Execute();
        }

        private void UpdatePebble()
        {
            // Nothing is sent without a current item or a connected watch.
            if (_workoutService.CurrentWorkout == null || _workoutService.CurrentWorkout.CurrentWorkoutItem == null || _watchCentral == null)
                return;

            var dict = _watchCentral.NewDictionnary();

            dict.Add(PebbleConstant.ShowWorkout, 1);
            dict.Add(PebbleConstant.CurrentCount, CurrentCountWatch);
            // State 2 means rest, 0 means not started or changing sides, and 1 means exercising;
            // the IsRest test in the second branch is never reached as true.
            dict.Add(PebbleConstant.State, _workoutService.IsRest ? 2 :
                    _workoutService.IsRest || !_workoutService.WorkoutStarted || _workoutService.IsChangingSides ? 0 : 1);
            // Vibration is sent at most once per NotifyUser.
            if (MustVibrate)
            {
                MustVibrate = false;
                dict.Add(PebbleConstant.Vibrate, 0);
            }
            dict.Add(PebbleConstant.ExerciseName, Exercise.Name);
            var bandcomb = Exercise.BandCombination;
            dict.Add(PebbleConstant.Resistance, bandcomb.Text);
            dict.Add(PebbleConstant.NumBands, bandcomb.Bands.Count);
            // The first band color is always sent; the second and third only when that many bands
            // exist.
            dict.Add(PebbleConstant.Color1, bandcomb.Bands[0].IntColor);
            if (bandcomb.Bands.Count > 1)
                dict.Add(PebbleConstant.Color2, bandcomb.Bands[1].IntColor);
            if (bandcomb.Bands.Count > 2)
                dict.Add(PebbleConstant.Color3, bandcomb.Bands[2].IntColor);

            _watchCentral.SendData(dict);
        }

        private void _watchCentral_DataReceived(object sender, MvxPebbleDataReceivedArgs e)
        {
            // The watch's Select button acts exactly like tapping the progress circle.
            if (e.Data.ButtonPressed() == PebbleConstants.Button.Select)
            {
                RadialProgressClick.Execute();
            }

            // Accelerometer data is forwarded only while a rep-based exercise is being performed,
            // so motion during countdown, rest, side change or timed work never counts as a rep.
            if (_workoutService.CurrentWorkout != null && _workoutService.CurrentWorkout.CurrentWorkoutItem != null &&
                !_workoutService.CurrentWorkout.CurrentWorkoutItem.IsTimed &&
                !_workoutService.IsRest && _workoutService.WorkoutStarted && !_workoutService.IsChangingSides)
            {
                AccelTreament.TreatPebbleAccelData(e.Data);
            }
        }

        private void NotifyUser()
        {
            // The sound plays at once, while the vibration goes out with the next watch update.
            _soundPlayer.Play();
            MustVibrate = true;
        }

        private void Update(double time)
        {
            // Paused ticks are dropped, so neither the timers nor TotalTime advance.
            if (_workoutService.IsPaused)
                return;

            // TotalTime counts only from the end of the countdown.
            if (_workoutService.WorkoutStarted)
                _workoutService.TotalTime += time;

            // Countdown phase: once Count reaches 10000 ms the workout starts and Count restarts
            // from 0 for the first exercise.
            if (!_workoutService.WorkoutStarted)
            {
                Count += (int)time;

                if (Count >= _countdown)
                {
                    _workoutService.IsRest = false;
                    NotifyUser();
                    _workoutService.WorkoutStarted = true;
                    Count = 0;
                }
            }
            else if (_workoutService.IsRest)
            {
                // Rest length is in seconds. CurrentSet above 1 means a rest between sets
                // (RestBetweenSets); set 1 means the rest before an exercise (RestTime), because
                // StartNextExercise resets CurrentSet to 1.
                Count += (int)time;
                if ((CurrentSet > 1 && (Count >= _workoutService.CurrentWorkout.CurrentWorkoutItem.RestBetweenSets * 1000))
                   || (CurrentSet == 1 && (Count >= (_workoutService.CurrentWorkout.CurrentWorkoutItem.RestTime) * 1000)))
                {
                    NotifyUser();
                    _workoutService.IsRest = false;
                    Count = 0;
                }
            }
            else if (_workoutService.IsChangingSides)
            {
                // Side-change pause lasts TimeToChangeSides seconds, then the right side begins
                // with Count at 0.
                Count += (int)time;
                if (Count >= (_workoutService.CurrentWorkout.CurrentWorkoutItem.TimeToChangeSides * 1000))
                {
                    _workoutService.IsChangingSides = false;
                    Count = 0;
                    NotifyUser();
                }
            }
            else if (_workoutService.CurrentWorkout.CurrentWorkoutItem.IsTimed)
            {
                Count += (int)time;
                if (Count >= (_workoutService.CurrentWorkout.CurrentWorkoutItem.Time * 1000))
                {
                    // A one-sided exercise first switches sides, and FirstSideDone keeps that to
                    // once per set.
                    if (!_workoutService.FirstSideDone && (_workoutService.CurrentWorkout.CurrentWorkoutItem.Exercise.IsOneSided))
                    {
                        Count = 0;
                        _workoutService.IsChangingSides = true;
                        _workoutService.FirstSideDone = true;
                        NotifyUser();
                    }
                    else if (_workoutService.CurrentWorkout.CurrentWorkoutItem.NbSets == CurrentSet)
                    {
                        // On the last set the next item is loaded and a rest begins. If none is
                        // left, the end screen has been shown and the method returns early,
                        // leaving the workout paused.
                        if (!StartNextExercise())
                            return;
                        Count = 0;
                        _workoutService.IsRest = true;
                        NotifyUser();
                    }
                    else
                    {
                        // Otherwise the next set starts after a rest, with the side flag reset for
                        // one-sided exercises.
                        ++CurrentSet;
                        _workoutService.FirstSideDone = false;
                        Count = 0;
                        _workoutService.IsRest = true;
                        NotifyUser();
                    }
                }
            }

            // Whole counts left, e.g. MaxValue 30000 and Count 12500 give 17 + 1 = 18. The watch
            // is updated only when this value changes, so messages go out about once a second, not
            // every tick.
            var newCountWatch = (int)((MaxValue - Count) / 1000f) + 1;
            if (newCountWatch != CurrentCountWatch)
            {
                CurrentCountWatch = newCountWatch;
                UpdatePebble();
            }
        }

        private void AdjustLayout()
        {
            // Nothing is laid out while no item is current.
            if (_workoutService.CurrentWorkout?.CurrentWorkoutItem == null)
                return;

            // Each branch matches one phase of Update(time) and sets MaxValue to the same limit
            // that phase checks Count against.
            if (!_workoutService.WorkoutStarted)
            {
                ProgressColor = MainBlue;
                MaxValue = _countdown;
                MainTitle = Strings.GetReady;
                IsSubtitleVisible = true;
                IsSetVisible = false;
                string exoText = $"{Strings.ComingUp} {_workoutService.CurrentWorkout.CurrentWorkoutItem.Exercise.Name}";
                if (_workoutService.CurrentWorkout.CurrentWorkoutItem.Exercise.IsOneSided)
                {
                    Subtitle = $"{exoText} - {Strings.LeftSide}";
                }
                else
                {
                    Subtitle = exoText;
                }
            }
            else if (_workoutService.IsRest)
            {
                ProgressColor = MainBlue;
                if (CurrentSet > 1)
                {
                    IsSetVisible = true;
                    MaxValue = _workoutService.CurrentWorkout.CurrentWorkoutItem.RestBetweenSets * 1000;
                }
                else
                {
                    IsSetVisible = false;
                    MaxValue = _workoutService.CurrentWorkout.CurrentWorkoutItem.RestTime * 1000;
                }
                IsSubtitleVisible = true;
                MainTitle = Strings.Rest;
                string exoText = $"{Strings.ComingUp} {_workoutService.CurrentWorkout.CurrentWorkoutItem.Exercise.Name}";
                if (_workoutService.CurrentWorkout.CurrentWorkoutItem.Exercise.IsOneSided)
                {
                    Subtitle = $"{exoText} - {Strings.LeftSide}";
                }
                else
                {
                    Subtitle = exoText;
                }
            }
            else if (_workoutService.IsChangingSides)
            {
                ProgressColor = MainBlue;
                MaxValue = _workoutService.CurrentWorkout.CurrentWorkoutItem.TimeToChangeSides * 1000;
                MainTitle = _workoutService.CurrentWorkout.CurrentWorkoutItem.Exercise.Name;
                IsSubtitleVisible = true;
                Subtitle = $"{Strings.ComingUp} {Strings.RightSide}";
                // The set line is hidden for single-set items.
                IsSetVisible = _workoutService.CurrentWorkout.CurrentWorkoutItem.NbSets != 1;
            }
            else
            {
                ProgressColor = Green;
                if (_workoutService.CurrentWorkout.CurrentWorkoutItem.IsTimed)
                {
                    MaxValue = _workoutService.CurrentWorkout.CurrentWorkoutItem.Time * 1000;
                }
                else
                {
                    // For a rep exercise the maximum is reps × 1000, matching the 1000 added per
                    // rep.
                    MaxValue = _workoutService.CurrentWorkout.CurrentWorkoutItem.NbReps * 1000;
                }
                var title = _workoutService.CurrentWorkout.CurrentWorkoutItem.Exercise.Name;
                if (_workoutService.CurrentWorkout.CurrentWorkoutItem.Exercise.IsOneSided)
                {
                    if (!_workoutService.FirstSideDone)
                        title += $" - {Strings.LeftSide}";
                    else
                        title += $" - {Strings.RightSide}";
                }
                MainTitle = title;
                IsSubtitleVisible = false;
                IsSetVisible = _workoutService.CurrentWorkout.CurrentWorkoutItem.NbSets != 1;
            }

            // Pause takes priority over every phase color.
            if (_workoutService.IsPaused)
            {
                ProgressColor = MvxColors.Red;
            }

            // These values come from service state with no notification of their own, so they are
            // raised on every tick.
            RaisePropertyChanged(() => Count);
            RaisePropertyChanged(() => Progress);
            RaisePropertyChanged(() => Calories);
            RaisePropertyChanged(() => Title);
        }

        private bool StartNextExercise()
        {
            // IsPaused is set first so the loop skips ticks while the item changes. It is cleared
            // only once the new item is ready; when none is left it stays set and the end screen
            // is shown with the total calories and time in seconds.
            _workoutService.IsPaused = true;
            _workoutService.CurrentWorkout.NextWorkoutItem(_workoutService.TotalTime);
            if (_workoutService.CurrentWorkout.CurrentWorkoutItem == null)
            {
                WorkoutEndViewModel.Calories = _workoutService.CurrentWorkout.GetCaloriesBurned(0, 0);
                WorkoutEndViewModel.Time = (int)(_workoutService.TotalTime / 1000D);
                ShowViewModel<WorkoutEndViewModel>();
                return false;
            }
            // Per-item counters restart for the new item, and the rep detector's state is cleared
            // so motion from the last exercise does not count.
            _workoutService.FirstSideDone = false;
            Count = 0;
            CurrentSet = 1;
            NbSets = _workoutService.CurrentWorkout.CurrentWorkoutItem.NbSets;
            AccelTreament.Clear();
            _workoutService.IsPaused = false;

            RaisePropertyChanged(() => Exercise);
            RaisePropertyChanged(() => Image);
            RaisePropertyChanged(() => PositionText);
            return true;
        }

        public IMvxCommand End => new MvxCommand(() =>
            {
                // Ending early counts the reps or time done in the set in progress, but nothing
                // while counting down or resting.
                WorkoutEndViewModel.Calories = _workoutService.CurrentWorkout.GetCaloriesBurned(_workoutService.WorkoutStarted && !_workoutService.IsRest ? Count : 0, CurrentSet - 1);
                WorkoutEndViewModel.Time = (int)(_workoutService.TotalTime / 1000D);
                ShowViewModel<WorkoutEndViewModel>();
            });

        public void Pause()
        {
            _workoutService.IsPaused = true;
            // Pausing colors the progress red right away rather than on the next tick.
            ProgressColor = new MvxColor(255, 0, 0, 255);
            RaisePropertyChanged(() => ShowReset);
        }

        public void Play()
        {
            _workoutService.IsPaused = false;
            RaisePropertyChanged(() => ShowReset);
        }

        public IMvxCommand Reset =>
           new MvxCommand(() =>
           {
               // Restarts the current timed phase with Count set to 1, clears any rest and
               // resumes.
               Count = 1;
               _workoutService.IsRest = false;
               Play();
           });


        public IMvxCommand RadialProgressClick =>
            new MvxCommand(() =>
            {
                // Once no item is left the workout is over, and a tap changes nothing.
                if (_workoutService.CurrentWorkout.CurrentWorkoutItem == null)
                    return;
                // During an active rep exercise a tap completes the set, with the same side,
                // last-set and next-set branches as a finished timed exercise in Update(time).
                if (!_workoutService.IsRest && _workoutService.WorkoutStarted && !_workoutService.CurrentWorkout.CurrentWorkoutItem.IsTimed)
                {
                    if (_workoutService.CurrentWorkout.CurrentWorkoutItem.Exercise.IsOneSided && !_workoutService.FirstSideDone)
                    {
                        _workoutService.FirstSideDone = true;
                        _workoutService.IsChangingSides = true;
                        NotifyUser();
                        Count = 0;
                        AdjustLayout();
                    }
                    else if (_workoutService.CurrentWorkout.CurrentWorkoutItem.NbSets == CurrentSet)
                    {
                        if (!StartNextExercise())
                            return;
                        NotifyUser();
                        _workoutService.IsRest = true;
                        Count = 0;
                        AdjustLayout();
                    }
                    else
                    {
                        ++CurrentSet;
                        _workoutService.FirstSideDone = false;
                        NotifyUser();
                        _workoutService.IsRest = true;
                        Count = 0;
                        AdjustLayout();
                    }
                }
                else
                {
                    // In every other phase (countdown, rest, side change or a timed exercise) a
                    // tap toggles pause, and the watch is told at once.
                    if (_workoutService.IsPaused)
                        Play();
                    else
                        Pause();

                    UpdatePebble();
                }
            });
    }
}
