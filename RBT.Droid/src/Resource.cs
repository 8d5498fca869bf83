namespace RBT.Droid {
	public partial class Resource {
		
		public class String {
			
			// aapt resource value: 0x7f0a00a7
			public const int AddExercise = 2131361959;
			
			// aapt resource value: 0x7f0a00a8
			public const int AddExerciseNeedPro = 2131361960;
			
			// aapt resource value: 0x7f0a00a9
			public const int AddExercises = 2131361961;
			
			// aapt resource value: 0x7f0a00aa
			public const int AddTime1 = 2131361962;
			
			// aapt resource value: 0x7f0a00ab
			public const int AddTime2 = 2131361963;
			
			// aapt resource value: 0x7f0a00ad
			public const int AdjustWeight = 2131361965;

			// aapt resource value: 0x7f0a00ae
			public const int AnchorPoint = 2131361966;

			// aapt resource value: 0x7f0a00af
			public const int AnkleStrap = 2131361967;

			// aapt resource value: 0x7f0a0059
			public const int ApplicationName = 2131361881;

			// aapt resource value: 0x7f0a00b0
			public const int Arms = 2131361968;

			// aapt resource value: 0x7f0a00b1
			public const int Back = 2131361969;

			// aapt resource value: 0x7f0a00b4
			public const int Band = 2131361972;

			// aapt resource value: 0x7f0a00b5
			public const int BandsEx = 2131361973;

			// aapt resource value: 0x7f0a00b8
			public const int Buy = 2131361976;

			// aapt resource value: 0x7f0a00b9
			public const int BuyEx = 2131361977;

			// aapt resource value: 0x7f0a00ba
			public const int BuyEx1 = 2131361978;

			// aapt resource value: 0x7f0a00bb
			public const int BuyFeatureDesc1 = 2131361979;

			// aapt resource value: 0x7f0a00bc
			public const int BuyFeatureDesc2 = 2131361980;

			// aapt resource value: 0x7f0a00bd
			public const int BuyFeatureDesc3 = 2131361981;

			// aapt resource value: 0x7f0a00be
			public const int BuyFeatureTitle1 = 2131361982;

			// aapt resource value: 0x7f0a00bf
			public const int BuyFeatureTitle2 = 2131361983;

			// aapt resource value: 0x7f0a00c0
			public const int BuyFeatureTitle3 = 2131361984;

			// aapt resource value: 0x7f0a00c1
			public const int BuyShort = 2131361985;

			// aapt resource value: 0x7f0a00c2
			public const int BuyTitle = 2131361986;

			// aapt resource value: 0x7f0a00c4
			public const int Calendar = 2131361988;

			// aapt resource value: 0x7f0a00c5
			public const int Calories = 2131361989;

			// aapt resource value: 0x7f0a00c6
			public const int CaloriesBurned = 2131361990;

			// aapt resource value: 0x7f0a00c7
			public const int Cancel = 2131361991;

			// aapt resource value: 0x7f0a00c8
			public const int ChangeColor = 2131361992;

			// aapt resource value: 0x7f0a00c9
			public const int ChangeRating = 2131361993;

			// aapt resource value: 0x7f0a00ca
			public const int Chest = 2131361994;

			// aapt resource value: 0x7f0a005d
			public const int Close = 2131361885;

			// aapt resource value: 0x7f0a00cd
			public const int CloseDrawer = 2131361997;

			// aapt resource value: 0x7f0a00ce
			public const int Color = 2131361998;

			// aapt resource value: 0x7f0a00cf
			public const int ComingUp = 2131361999;

			// aapt resource value: 0x7f0a00d0
			public const int CompletedWorkouts = 2131362000;

			// aapt resource value: 0x7f0a00d1
			public const int ConfirmDeleteWorkout = 2131362001;

			// aapt resource value: 0x7f0a00d2
			public const int Congratulations = 2131362002;

			// aapt resource value: 0x7f0a00d3
			public const int Core = 2131362003;

			// aapt resource value: 0x7f0a00d4
			public const int CreateCustom = 2131362004;

			// aapt resource value: 0x7f0a00d8
			public const int Custom = 2131362008;

			// aapt resource value: 0x7f0a00d9
			public const int Custom2 = 2131362009;

			// aapt resource value: 0x7f0a00da
			public const int CustomWorkout = 2131362010;

			// aapt resource value: 0x7f0a00db
			public const int Decrease = 2131362011;

			// aapt resource value: 0x7f0a00dc
			public const int DecreaseResistance = 2131362012;

			// aapt resource value: 0x7f0a00dd
			public const int DefaultResistance = 2131362013;

			// aapt resource value: 0x7f0a00de
			public const int DefaultResistance1 = 2131362014;

			// aapt resource value: 0x7f0a00df
			public const int DefaultRestTime = 2131362015;

			// aapt resource value: 0x7f0a00e0
			public const int Delete = 2131362016;

			// aapt resource value: 0x7f0a00e1
			public const int DeleteWorkout = 2131362017;

			// aapt resource value: 0x7f0a00e2
			public const int DoEach = 2131362018;

			// aapt resource value: 0x7f0a00e5
			public const int DoYou = 2131362021;

			// aapt resource value: 0x7f0a00e3
			public const int Done = 2131362019;

			// aapt resource value: 0x7f0a00e4
			public const int DoorAnchor = 2131362020;

			// aapt resource value: 0x7f0a00e6
			public const int Duration = 2131362022;

			// aapt resource value: 0x7f0a00e7
			public const int Edit = 2131362023;

			// aapt resource value: 0x7f0a00e8
			public const int EditBand = 2131362024;

			// aapt resource value: 0x7f0a00e9
			public const int EditExercise = 2131362025;

			// aapt resource value: 0x7f0a00ea
			public const int End = 2131362026;

			// aapt resource value: 0x7f0a00eb
			public const int EndShort = 2131362027;

			// aapt resource value: 0x7f0a00ec
			public const int Equipment = 2131362028;

			// aapt resource value: 0x7f0a00ee
			public const int ExerciseSettings = 2131362030;

			// aapt resource value: 0x7f0a00ef
			public const int ExerciseThese = 2131362031;

			// aapt resource value: 0x7f0a00ed
			public const int Exercises = 2131362029;

			// aapt resource value: 0x7f0a00f0
			public const int ExitWorkout = 2131362032;

			// aapt resource value: 0x7f0a00f1
			public const int Feet = 2131362033;

			// aapt resource value: 0x7f0a00f2
			public const int FeetEx = 2131362034;

			// aapt resource value: 0x7f0a00f5
			public const int GO = 2131362037;

			// aapt resource value: 0x7f0a00f4
			public const int GetReady = 2131362036;

			// aapt resource value: 0x7f0a0058
			public const int Hello = 2131361880;

			// aapt resource value: 0x7f0a00f7
			public const int High = 2131362039;

			// aapt resource value: 0x7f0a00f9
			public const int HighEx = 2131362041;

			// aapt resource value: 0x7f0a00fa
			public const int History = 2131362042;

			// aapt resource value: 0x7f0a00fb
			public const int Image = 2131362043;

			// aapt resource value: 0x7f0a00fc
			public const int Increase = 2131362044;

			// aapt resource value: 0x7f0a00fd
			public const int IncreaseResistance = 2131362045;

			// aapt resource value: 0x7f0a00fe
			public const int IsOneSided = 2131362046;

			// aapt resource value: 0x7f0a0102
			public const int LeftSide = 2131362050;

			// aapt resource value: 0x7f0a0103
			public const int Legs = 2131362051;

			// aapt resource value: 0x7f0a0104
			public const int Low = 2131362052;

			// aapt resource value: 0x7f0a0106
			public const int LowEx = 2131362054;

			// aapt resource value: 0x7f0a0107
			public const int LowOrFeet = 2131362055;

			// aapt resource value: 0x7f0a0108
			public const int LowOrFeetEx = 2131362056;

			// aapt resource value: 0x7f0a010a
			public const int ManageBands = 2131362058;

			// aapt resource value: 0x7f0a010b
			public const int Medium = 2131362059;

			// aapt resource value: 0x7f0a010c
			public const int MediumEx = 2131362060;

			// aapt resource value: 0x7f0a010d
			public const int Min = 2131362061;

			// aapt resource value: 0x7f0a010e
			public const int MoreInfo = 2131362062;

			// aapt resource value: 0x7f0a010f
			public const int MoveDown = 2131362063;

			// aapt resource value: 0x7f0a0110
			public const int MoveUp = 2131362064;

			// aapt resource value: 0x7f0a0111
			public const int MuscleGroup = 2131362065;

			// aapt resource value: 0x7f0a0112
			public const int Name = 2131362066;

			// aapt resource value: 0x7f0a0113
			public const int NbBands = 2131362067;

			// aapt resource value: 0x7f0a0114
			public const int NeedPro = 2131362068;

			// aapt resource value: 0x7f0a0115
			public const int NewWorkout = 2131362069;

			// aapt resource value: 0x7f0a0116
			public const int Next = 2131362070;

			// aapt resource value: 0x7f0a0117
			public const int No = 2131362071;

			// aapt resource value: 0x7f0a0118
			public const int NoExercises = 2131362072;

			// aapt resource value: 0x7f0a0119
			public const int NoExercisesDesc = 2131362073;

			// aapt resource value: 0x7f0a011a
			public const int NoMuscleGroups = 2131362074;

			// aapt resource value: 0x7f0a011b
			public const int NoMuscleGroupsDesc = 2131362075;

			// aapt resource value: 0x7f0a011e
			public const int OK = 2131362078;

			// aapt resource value: 0x7f0a011d
			public const int Of = 2131362077;

			// aapt resource value: 0x7f0a005c
			public const int Open = 2131361884;

			// aapt resource value: 0x7f0a0122
			public const int OpenDrawer = 2131362082;

			// aapt resource value: 0x7f0a0123
			public const int PreferedUnits = 2131362083;

			// aapt resource value: 0x7f0a0124
			public const int ProEdition = 2131362084;

			// aapt resource value: 0x7f0a0125
			public const int ProEditionFeatures = 2131362085;

			// aapt resource value: 0x7f0a0126
			public const int Progress = 2131362086;

			// aapt resource value: 0x7f0a0127
			public const int Quick = 2131362087;

			// aapt resource value: 0x7f0a0128
			public const int Quick2 = 2131362088;

			// aapt resource value: 0x7f0a0129
			public const int QuickWorkout = 2131362089;

			// aapt resource value: 0x7f0a012a
			public const int RatingExp = 2131362090;

			// aapt resource value: 0x7f0a012b
			public const int RatingNeedPro = 2131362091;

			// aapt resource value: 0x7f0a012c
			public const int Reps = 2131362092;

			// aapt resource value: 0x7f0a012d
			public const int Reset = 2131362093;

			// aapt resource value: 0x7f0a012e
			public const int Resistance = 2131362094;

			// aapt resource value: 0x7f0a012f
			public const int Rest = 2131362095;

			// aapt resource value: 0x7f0a0130
			public const int RestBetween = 2131362096;

			// aapt resource value: 0x7f0a0131
			public const int Restore = 2131362097;

			// aapt resource value: 0x7f0a0132
			public const int RightSide = 2131362098;

			// aapt resource value: 0x7f0a0136
			public const int Save = 2131362102;

			// aapt resource value: 0x7f0a0138
			public const int SelectCustom = 2131362104;

			// aapt resource value: 0x7f0a0139
			public const int SelectExercise = 2131362105;

			// aapt resource value: 0x7f0a013a
			public const int Set = 2131362106;

			// aapt resource value: 0x7f0a013b
			public const int SetLength = 2131362107;

			// aapt resource value: 0x7f0a013c
			public const int SetOf = 2131362108;

			// aapt resource value: 0x7f0a013d
			public const int SetsOf = 2131362109;

			// aapt resource value: 0x7f0a013e
			public const int Settings = 2131362110;

			// aapt resource value: 0x7f0a0140
			public const int Shoulders = 2131362112;

			// aapt resource value: 0x7f0a0141
			public const int Special = 2131362113;

			// aapt resource value: 0x7f0a0145
			public const int Start = 2131362117;

			// aapt resource value: 0x7f0a0146
			public const int StartAppNotif = 2131362118;

			// aapt resource value: 0x7f0a0147
			public const int ThankYou = 2131362119;

			// aapt resource value: 0x7f0a0148
			public const int ThatsIt = 2131362120;

			// aapt resource value: 0x7f0a0149
			public const int Thumbnail = 2131362121;

			// aapt resource value: 0x7f0a014a
			public const int Time = 2131362122;

			// aapt resource value: 0x7f0a014b
			public const int TimeToChangeSides = 2131362123;

			// aapt resource value: 0x7f0a014e
			public const int Type = 2131362126;

			// aapt resource value: 0x7f0a014f
			public const int Units = 2131362127;

			// aapt resource value: 0x7f0a0151
			public const int Vibrate = 2131362129;

			// aapt resource value: 0x7f0a0152
			public const int WeightEx = 2131362130;

			// aapt resource value: 0x7f0a0153
			public const int Welcome = 2131362131;

			// aapt resource value: 0x7f0a0154
			public const int WelcomeTitle = 2131362132;

			// aapt resource value: 0x7f0a0156
			public const int Workout = 2131362134;

			// aapt resource value: 0x7f0a0157
			public const int WorkoutEnd1 = 2131362135;

			// aapt resource value: 0x7f0a0158
			public const int WorkoutEnd2 = 2131362136;

			// aapt resource value: 0x7f0a0159
			public const int WorkoutFinished = 2131362137;

			// aapt resource value: 0x7f0a015a
			public const int WorkoutFor = 2131362138;

			// aapt resource value: 0x7f0a015b
			public const int WorkoutSettings = 2131362139;

			// aapt resource value: 0x7f0a015c
			public const int WorkoutTime = 2131362140;

			// aapt resource value: 0x7f0a015d
			public const int Yes = 2131362141;

			// aapt resource value: 0x7f0a015e
			public const int YourBands = 2131362142;

			// aapt resource value: 0x7f0a015f
			public const int YourWeight = 2131362143;
			
			// aapt resource value: 0x7f0a0033
			public const int abc_action_bar_home_description = 2131361843;
			
			// aapt resource value: 0x7f0a0034
			public const int abc_action_bar_home_description_format = 2131361844;
			
			// aapt resource value: 0x7f0a0035
			public const int abc_action_bar_home_subtitle_description_format = 2131361845;
			
			// aapt resource value: 0x7f0a0036
			public const int abc_action_bar_up_description = 2131361846;
			
			// aapt resource value: 0x7f0a0037
			public const int abc_action_menu_overflow_description = 2131361847;
			
			// aapt resource value: 0x7f0a0038
			public const int abc_action_mode_done = 2131361848;
			
			// aapt resource value: 0x7f0a0039
			public const int abc_activity_chooser_view_see_all = 2131361849;
			
			// aapt resource value: 0x7f0a003a
			public const int abc_activitychooserview_choose_application = 2131361850;
			
			// aapt resource value: 0x7f0a003b
			public const int abc_capital_off = 2131361851;
			
			// aapt resource value: 0x7f0a003c
			public const int abc_capital_on = 2131361852;
			
			// aapt resource value: 0x7f0a0048
			public const int abc_font_family_body_1_material = 2131361864;
			
			// aapt resource value: 0x7f0a0049
			public const int abc_font_family_body_2_material = 2131361865;
			
			// aapt resource value: 0x7f0a004a
			public const int abc_font_family_button_material = 2131361866;
			
			// aapt resource value: 0x7f0a004b
			public const int abc_font_family_caption_material = 2131361867;
			
			// aapt resource value: 0x7f0a004c
			public const int abc_font_family_display_1_material = 2131361868;
			
			// aapt resource value: 0x7f0a004d
			public const int abc_font_family_display_2_material = 2131361869;
			
			// aapt resource value: 0x7f0a004e
			public const int abc_font_family_display_3_material = 2131361870;
			
			// aapt resource value: 0x7f0a004f
			public const int abc_font_family_display_4_material = 2131361871;
			
			// aapt resource value: 0x7f0a0050
			public const int abc_font_family_headline_material = 2131361872;
			
			// aapt resource value: 0x7f0a0051
			public const int abc_font_family_menu_material = 2131361873;
			
			// aapt resource value: 0x7f0a0052
			public const int abc_font_family_subhead_material = 2131361874;
			
			// aapt resource value: 0x7f0a0053
			public const int abc_font_family_title_material = 2131361875;
			
			// aapt resource value: 0x7f0a003d
			public const int abc_search_hint = 2131361853;
			
			// aapt resource value: 0x7f0a003e
			public const int abc_searchview_description_clear = 2131361854;
			
			// aapt resource value: 0x7f0a003f
			public const int abc_searchview_description_query = 2131361855;
			
			// aapt resource value: 0x7f0a0040
			public const int abc_searchview_description_search = 2131361856;
			
			// aapt resource value: 0x7f0a0041
			public const int abc_searchview_description_submit = 2131361857;
			
			// aapt resource value: 0x7f0a0042
			public const int abc_searchview_description_voice = 2131361858;
			
			// aapt resource value: 0x7f0a0043
			public const int abc_shareactionprovider_share_with = 2131361859;
			
			// aapt resource value: 0x7f0a0044
			public const int abc_shareactionprovider_share_with_application = 2131361860;
			
			// aapt resource value: 0x7f0a0045
			public const int abc_toolbar_collapse_description = 2131361861;
			
			// aapt resource value: 0x7f0a00a5
			public const int abductors = 2131361957;
			
			// aapt resource value: 0x7f0a00a6
			public const int abtwist = 2131361958;
			
			// aapt resource value: 0x7f0a0014
			public const int accept = 2131361812;
			
			// aapt resource value: 0x7f0a00ac
			public const int adductors = 2131361964;
			
			// aapt resource value: 0x7f0a0054
			public const int appbar_scrolling_view_behavior = 2131361876;
			
			// aapt resource value: 0x7f0a00b2
			public const int backfly = 2131361970;
			
			// aapt resource value: 0x7f0a00b3
			public const int backrow = 2131361971;
			
			// aapt resource value: 0x7f0a00b6
			public const int bentbackrow = 2131361974;
			
			// aapt resource value: 0x7f0a00b7
			public const int bicepscurl = 2131361975;
			
			// aapt resource value: 0x7f0a0055
			public const int bottom_sheet_behavior = 2131361877;
			
			// aapt resource value: 0x7f0a00c3
			public const int cal = 2131361987;
			
			// aapt resource value: 0x7f0a0056
			public const int character_counter_pattern = 2131361878;
			
			// aapt resource value: 0x7f0a00cb
			public const int chestfly = 2131361995;
			
			// aapt resource value: 0x7f0a00cc
			public const int chestpress = 2131361996;
			
			// aapt resource value: 0x7f0a0001
			public const int common_google_play_services_enable_button = 2131361793;
			
			// aapt resource value: 0x7f0a0002
			public const int common_google_play_services_enable_text = 2131361794;
			
			// aapt resource value: 0x7f0a0003
			public const int common_google_play_services_enable_title = 2131361795;
			
			// aapt resource value: 0x7f0a0004
			public const int common_google_play_services_install_button = 2131361796;
			
			// aapt resource value: 0x7f0a0005
			public const int common_google_play_services_install_text_phone = 2131361797;
			
			// aapt resource value: 0x7f0a0006
			public const int common_google_play_services_install_text_tablet = 2131361798;
			
			// aapt resource value: 0x7f0a0007
			public const int common_google_play_services_install_title = 2131361799;
			
			// aapt resource value: 0x7f0a0008
			public const int common_google_play_services_notification_ticker = 2131361800;
			
			// aapt resource value: 0x7f0a0000
			public const int common_google_play_services_unknown_issue = 2131361792;
			
			// aapt resource value: 0x7f0a0009
			public const int common_google_play_services_unsupported_text = 2131361801;
			
			// aapt resource value: 0x7f0a000a
			public const int common_google_play_services_unsupported_title = 2131361802;
			
			// aapt resource value: 0x7f0a000b
			public const int common_google_play_services_update_button = 2131361803;
			
			// aapt resource value: 0x7f0a000c
			public const int common_google_play_services_update_text = 2131361804;
			
			// aapt resource value: 0x7f0a000d
			public const int common_google_play_services_update_title = 2131361805;
			
			// aapt resource value: 0x7f0a000e
			public const int common_google_play_services_updating_text = 2131361806;
			
			// aapt resource value: 0x7f0a000f
			public const int common_google_play_services_updating_title = 2131361807;
			
			// aapt resource value: 0x7f0a0010
			public const int common_google_play_services_wear_update_text = 2131361808;
			
			// aapt resource value: 0x7f0a0011
			public const int common_open_on_phone = 2131361809;
			
			// aapt resource value: 0x7f0a0012
			public const int common_signin_button_text = 2131361810;
			
			// aapt resource value: 0x7f0a0013
			public const int common_signin_button_text_long = 2131361811;
			
			// aapt resource value: 0x7f0a0015
			public const int create_calendar_message = 2131361813;
			
			// aapt resource value: 0x7f0a0016
			public const int create_calendar_title = 2131361814;
			
			// aapt resource value: 0x7f0a00d5
			public const int crosschestpress = 2131362005;
			
			// aapt resource value: 0x7f0a00d6
			public const int crosstricepsext = 2131362006;
			
			// aapt resource value: 0x7f0a00d7
			public const int crunches = 2131362007;
			
			// aapt resource value: 0x7f0a0017
			public const int debug_menu_ad_information = 2131361815;
			
			// aapt resource value: 0x7f0a0018
			public const int debug_menu_creative_preview = 2131361816;
			
			// aapt resource value: 0x7f0a0019
			public const int debug_menu_title = 2131361817;
			
			// aapt resource value: 0x7f0a001a
			public const int debug_menu_troubleshooting = 2131361818;
			
			// aapt resource value: 0x7f0a001b
			public const int decline = 2131361819;
			
			// aapt resource value: 0x7f0a001e
			public const int dismiss_overlay_button_label = 2131361822;
			
			// aapt resource value: 0x7f0a005a
			public const int fab_scroll_shrink_grow_autohide_behavior = 2131361882;
			
			// aapt resource value: 0x7f0a005b
			public const int fab_scroll_translation_autohide_behavior = 2131361883;
			
			// aapt resource value: 0x7f0a00f3
			public const int frontraise = 2131362035;
			
			// aapt resource value: 0x7f0a00f6
			public const int hamstringscurl = 2131362038;
			
			// aapt resource value: 0x7f0a00f8
			public const int highabschop = 2131362040;
			
			// aapt resource value: 0x7f0a005e
			public const int hockeyapp_crash_dialog_app_name_fallback = 2131361886;
			
			// aapt resource value: 0x7f0a005f
			public const int hockeyapp_crash_dialog_message = 2131361887;
			
			// aapt resource value: 0x7f0a0060
			public const int hockeyapp_crash_dialog_negative_button = 2131361888;
			
			// aapt resource value: 0x7f0a0061
			public const int hockeyapp_crash_dialog_neutral_button = 2131361889;
			
			// aapt resource value: 0x7f0a0062
			public const int hockeyapp_crash_dialog_positive_button = 2131361890;
			
			// aapt resource value: 0x7f0a0063
			public const int hockeyapp_crash_dialog_title = 2131361891;
			
			// aapt resource value: 0x7f0a0064
			public const int hockeyapp_dialog_error_message = 2131361892;
			
			// aapt resource value: 0x7f0a0065
			public const int hockeyapp_dialog_error_title = 2131361893;
			
			// aapt resource value: 0x7f0a0066
			public const int hockeyapp_dialog_negative_button = 2131361894;
			
			// aapt resource value: 0x7f0a0067
			public const int hockeyapp_dialog_positive_button = 2131361895;
			
			// aapt resource value: 0x7f0a0068
			public const int hockeyapp_download_failed_dialog_message = 2131361896;
			
			// aapt resource value: 0x7f0a0069
			public const int hockeyapp_download_failed_dialog_negative_button = 2131361897;
			
			// aapt resource value: 0x7f0a006a
			public const int hockeyapp_download_failed_dialog_positive_button = 2131361898;
			
			// aapt resource value: 0x7f0a006b
			public const int hockeyapp_download_failed_dialog_title = 2131361899;
			
			// aapt resource value: 0x7f0a006c
			public const int hockeyapp_error_no_network_message = 2131361900;
			
			// aapt resource value: 0x7f0a006d
			public const int hockeyapp_expiry_info_text = 2131361901;
			
			// aapt resource value: 0x7f0a006e
			public const int hockeyapp_expiry_info_title = 2131361902;
			
			// aapt resource value: 0x7f0a006f
			public const int hockeyapp_feedback_attach_file = 2131361903;
			
			// aapt resource value: 0x7f0a0070
			public const int hockeyapp_feedback_attach_picture = 2131361904;
			
			// aapt resource value: 0x7f0a0071
			public const int hockeyapp_feedback_attachment_button_text = 2131361905;
			
			// aapt resource value: 0x7f0a0072
			public const int hockeyapp_feedback_attachment_error = 2131361906;
			
			// aapt resource value: 0x7f0a0073
			public const int hockeyapp_feedback_attachment_loading = 2131361907;
			
			// aapt resource value: 0x7f0a0074
			public const int hockeyapp_feedback_email_hint = 2131361908;
			
			// aapt resource value: 0x7f0a0075
			public const int hockeyapp_feedback_failed_text = 2131361909;
			
			// aapt resource value: 0x7f0a0076
			public const int hockeyapp_feedback_failed_title = 2131361910;
			
			// aapt resource value: 0x7f0a0077
			public const int hockeyapp_feedback_fetching_feedback_text = 2131361911;
			
			// aapt resource value: 0x7f0a0078
			public const int hockeyapp_feedback_generic_error = 2131361912;
			
			// aapt resource value: 0x7f0a0079
			public const int hockeyapp_feedback_last_updated_text = 2131361913;
			
			// aapt resource value: 0x7f0a007a
			public const int hockeyapp_feedback_max_attachments_allowed = 2131361914;
			
			// aapt resource value: 0x7f0a007b
			public const int hockeyapp_feedback_message_hint = 2131361915;
			
			// aapt resource value: 0x7f0a007c
			public const int hockeyapp_feedback_name_hint = 2131361916;
			
			// aapt resource value: 0x7f0a007d
			public const int hockeyapp_feedback_refresh_button_text = 2131361917;
			
			// aapt resource value: 0x7f0a007e
			public const int hockeyapp_feedback_response_button_text = 2131361918;
			
			// aapt resource value: 0x7f0a007f
			public const int hockeyapp_feedback_select_file = 2131361919;
			
			// aapt resource value: 0x7f0a0080
			public const int hockeyapp_feedback_select_picture = 2131361920;
			
			// aapt resource value: 0x7f0a0081
			public const int hockeyapp_feedback_send_button_text = 2131361921;
			
			// aapt resource value: 0x7f0a0082
			public const int hockeyapp_feedback_send_generic_error = 2131361922;
			
			// aapt resource value: 0x7f0a0083
			public const int hockeyapp_feedback_send_network_error = 2131361923;
			
			// aapt resource value: 0x7f0a0084
			public const int hockeyapp_feedback_sending_feedback_text = 2131361924;
			
			// aapt resource value: 0x7f0a0085
			public const int hockeyapp_feedback_subject_hint = 2131361925;
			
			// aapt resource value: 0x7f0a0086
			public const int hockeyapp_feedback_title = 2131361926;
			
			// aapt resource value: 0x7f0a0087
			public const int hockeyapp_feedback_validate_email_empty = 2131361927;
			
			// aapt resource value: 0x7f0a0088
			public const int hockeyapp_feedback_validate_email_error = 2131361928;
			
			// aapt resource value: 0x7f0a0089
			public const int hockeyapp_feedback_validate_name_error = 2131361929;
			
			// aapt resource value: 0x7f0a008a
			public const int hockeyapp_feedback_validate_subject_error = 2131361930;
			
			// aapt resource value: 0x7f0a008b
			public const int hockeyapp_feedback_validate_text_error = 2131361931;
			
			// aapt resource value: 0x7f0a008c
			public const int hockeyapp_login_email_hint = 2131361932;
			
			// aapt resource value: 0x7f0a008d
			public const int hockeyapp_login_headline_text = 2131361933;
			
			// aapt resource value: 0x7f0a008e
			public const int hockeyapp_login_headline_text_email_only = 2131361934;
			
			// aapt resource value: 0x7f0a008f
			public const int hockeyapp_login_login_button_text = 2131361935;
			
			// aapt resource value: 0x7f0a0090
			public const int hockeyapp_login_missing_credentials_toast = 2131361936;
			
			// aapt resource value: 0x7f0a0091
			public const int hockeyapp_login_password_hint = 2131361937;
			
			// aapt resource value: 0x7f0a0092
			public const int hockeyapp_paint_dialog_message = 2131361938;
			
			// aapt resource value: 0x7f0a0093
			public const int hockeyapp_paint_dialog_negative_button = 2131361939;
			
			// aapt resource value: 0x7f0a0094
			public const int hockeyapp_paint_dialog_neutral_button = 2131361940;
			
			// aapt resource value: 0x7f0a0095
			public const int hockeyapp_paint_dialog_positive_button = 2131361941;
			
			// aapt resource value: 0x7f0a0096
			public const int hockeyapp_paint_indicator_toast = 2131361942;
			
			// aapt resource value: 0x7f0a0097
			public const int hockeyapp_paint_menu_clear = 2131361943;
			
			// aapt resource value: 0x7f0a0098
			public const int hockeyapp_paint_menu_save = 2131361944;
			
			// aapt resource value: 0x7f0a0099
			public const int hockeyapp_paint_menu_undo = 2131361945;
			
			// aapt resource value: 0x7f0a009a
			public const int hockeyapp_permission_dialog_negative_button = 2131361946;
			
			// aapt resource value: 0x7f0a009b
			public const int hockeyapp_permission_dialog_positive_button = 2131361947;
			
			// aapt resource value: 0x7f0a009c
			public const int hockeyapp_permission_update_message = 2131361948;
			
			// aapt resource value: 0x7f0a009d
			public const int hockeyapp_permission_update_title = 2131361949;
			
			// aapt resource value: 0x7f0a009e
			public const int hockeyapp_update_button = 2131361950;
			
			// aapt resource value: 0x7f0a009f
			public const int hockeyapp_update_dialog_message = 2131361951;
			
			// aapt resource value: 0x7f0a00a0
			public const int hockeyapp_update_dialog_negative_button = 2131361952;
			
			// aapt resource value: 0x7f0a00a1
			public const int hockeyapp_update_dialog_positive_button = 2131361953;
			
			// aapt resource value: 0x7f0a00a2
			public const int hockeyapp_update_dialog_title = 2131361954;
			
			// aapt resource value: 0x7f0a00a3
			public const int hockeyapp_update_mandatory_toast = 2131361955;
			
			// aapt resource value: 0x7f0a00a4
			public const int hockeyapp_update_version_details_label = 2131361956;
			
			// aapt resource value: 0x7f0a00ff
			public const int kgs = 2131362047;
			
			// aapt resource value: 0x7f0a0100
			public const int lateralraise = 2131362048;
			
			// aapt resource value: 0x7f0a0101
			public const int lbs = 2131362049;
			
			// aapt resource value: 0x7f0a0057
			public const int library_name = 2131361879;
			
			// aapt resource value: 0x7f0a0105
			public const int lowabschop = 2131362053;
			
			// aapt resource value: 0x7f0a0109
			public const int lunges = 2131362057;
			
			// aapt resource value: 0x7f0a001f
			public const int mr_button_content_description = 2131361823;
			
			// aapt resource value: 0x7f0a002f
			public const int mr_cast_button_connected = 2131361839;
			
			// aapt resource value: 0x7f0a0030
			public const int mr_cast_button_connecting = 2131361840;
			
			// aapt resource value: 0x7f0a0031
			public const int mr_cast_button_disconnected = 2131361841;
			
			// aapt resource value: 0x7f0a0020
			public const int mr_chooser_searching = 2131361824;
			
			// aapt resource value: 0x7f0a0021
			public const int mr_chooser_title = 2131361825;
			
			// aapt resource value: 0x7f0a0022
			public const int mr_controller_album_art = 2131361826;
			
			// aapt resource value: 0x7f0a0023
			public const int mr_controller_casting_screen = 2131361827;
			
			// aapt resource value: 0x7f0a0024
			public const int mr_controller_close_description = 2131361828;
			
			// aapt resource value: 0x7f0a0025
			public const int mr_controller_collapse_group = 2131361829;
			
			// aapt resource value: 0x7f0a0026
			public const int mr_controller_disconnect = 2131361830;
			
			// aapt resource value: 0x7f0a0027
			public const int mr_controller_expand_group = 2131361831;
			
			// aapt resource value: 0x7f0a0028
			public const int mr_controller_no_info_available = 2131361832;
			
			// aapt resource value: 0x7f0a0029
			public const int mr_controller_no_media_selected = 2131361833;
			
			// aapt resource value: 0x7f0a002a
			public const int mr_controller_pause = 2131361834;
			
			// aapt resource value: 0x7f0a002b
			public const int mr_controller_play = 2131361835;
			
			// aapt resource value: 0x7f0a002c
			public const int mr_controller_stop = 2131361836;
			
			// aapt resource value: 0x7f0a0032
			public const int mr_controller_volume_slider = 2131361842;
			
			// aapt resource value: 0x7f0a002d
			public const int mr_system_route_name = 2131361837;
			
			// aapt resource value: 0x7f0a002e
			public const int mr_user_route_category_name = 2131361838;
			
			// aapt resource value: 0x7f0a011c
			public const int obliquesidebend = 2131362076;
			
			// aapt resource value: 0x7f0a011f
			public const int onearmbicepscurl = 2131362079;
			
			// aapt resource value: 0x7f0a0120
			public const int onearmchestflylow = 2131362080;
			
			// aapt resource value: 0x7f0a0121
			public const int onearmchestpresshigh = 2131362081;
			
			// aapt resource value: 0x7f0a0133
			public const int rotatorcuffexternalrotation = 2131362099;
			
			// aapt resource value: 0x7f0a0134
			public const int rotatorcuffexternalrotationup = 2131362100;
			
			// aapt resource value: 0x7f0a0135
			public const int rotatorcuffinternalroation = 2131362101;
			
			// aapt resource value: 0x7f0a0046
			public const int search_menu_title = 2131361862;
			
			// aapt resource value: 0x7f0a0137
			public const int secs = 2131362103;
			
			// aapt resource value: 0x7f0a013f
			public const int shoulderpress = 2131362111;
			
			// aapt resource value: 0x7f0a0142
			public const int squats = 2131362114;
			
			// aapt resource value: 0x7f0a0143
			public const int standingbackextension = 2131362115;
			
			// aapt resource value: 0x7f0a0144
			public const int standinglegextension = 2131362116;
			
			// aapt resource value: 0x7f0a0047
			public const int status_bar_notification_info_overflow = 2131361863;
			
			// aapt resource value: 0x7f0a001c
			public const int store_picture_message = 2131361820;
			
			// aapt resource value: 0x7f0a001d
			public const int store_picture_title = 2131361821;
			
			// aapt resource value: 0x7f0a014c
			public const int tricepsextension = 2131362124;
			
			// aapt resource value: 0x7f0a014d
			public const int tricepspushdown = 2131362125;
			
			// aapt resource value: 0x7f0a0150
			public const int uprightrow = 2131362128;
			
			// aapt resource value: 0x7f0a0155
			public const int widelatpulldown = 2131362133;
			
			public const int AddBand = 2131362144;
			public const int SignInFacebook = 2131362149;
			public const int SignInGoogle = 2131362150;
			public const int SignInMicrosoft = 2131362151;
			public const int SignInTwitter = 2131362152;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
