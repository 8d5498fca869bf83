#pragma warning disable 1591

namespace RBT.Droid
{
	/// <summary>
	///  Wrapper for all Resource IDs that includes the original Resource class
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		public partial class Id
		{
			
			// aapt resource value: 0x7f10007d
			public const int BuyBtn = 2131755133;
			
			// aapt resource value: 0x7f1000f5
			public const int menu_cal = 2131755253;
			
			// aapt resource value: 0x7f1000f2
			public const int cm_decrease = 2131755250;
			
			// aapt resource value: 0x7f1000ef
			public const int cm_remove = 2131755247;
			
			// aapt resource value: 0x7f1000ee
			public const int cm_edit = 2131755246;
			
			// aapt resource value: 0x7f1000f6
			public const int menu_end = 2131755254;
			
			// aapt resource value: 0x7f1000b6
			public const int Image = 2131755190;
			
			// aapt resource value: 0x7f1000f3
			public const int cm_share = 2131755251;
			
			// aapt resource value: 0x7f1000e9
			public const int linearLayout = 2131755241;
			
			// aapt resource value: 0x7f1000f1
			public const int cm_movedown = 2131755249;
			
			// aapt resource value: 0x7f1000f0
			public const int cm_moveup = 2131755248;
			
			// aapt resource value: 0x7f10000b
			public const int MvvmCrossTagId = 2131755019;
			
			// aapt resource value: 0x7f10000c
			public const int MvxBindingTagUnique = 2131755020;
			
			// aapt resource value: 0x7f1000ea
			public const int ProgressBar = 2131755242;
			
			// aapt resource value: 0x7f1000f4
			public const int cm_changerating = 2131755252;
			
			// aapt resource value: 0x7f1000b8
			public const int SubTitle = 2131755192;
			
			// aapt resource value: 0x7f1000b7
			public const int Title = 2131755191;
			
			// aapt resource value: 0x7f1000d7
			public const int action0 = 2131755223;
			
			// aapt resource value: 0x7f10006a
			public const int action_bar = 2131755114;
			
			// aapt resource value: 0x7f100001
			public const int action_bar_activity_content = 2131755009;
			
			// aapt resource value: 0x7f100069
			public const int action_bar_container = 2131755113;
			
			// aapt resource value: 0x7f100065
			public const int action_bar_root = 2131755109;
			
			// aapt resource value: 0x7f100002
			public const int action_bar_spinner = 2131755010;
			
			// aapt resource value: 0x7f10004a
			public const int action_bar_subtitle = 2131755082;
			
			// aapt resource value: 0x7f100049
			public const int action_bar_title = 2131755081;
			
			// aapt resource value: 0x7f10006b
			public const int action_context_bar = 2131755115;
			
			// aapt resource value: 0x7f1000db
			public const int action_divider = 2131755227;
			
			// aapt resource value: 0x7f100003
			public const int action_menu_divider = 2131755011;
			
			// aapt resource value: 0x7f100004
			public const int action_menu_presenter = 2131755012;
			
			// aapt resource value: 0x7f100067
			public const int action_mode_bar = 2131755111;
			
			// aapt resource value: 0x7f100066
			public const int action_mode_bar_stub = 2131755110;
			
			// aapt resource value: 0x7f10004b
			public const int action_mode_close_button = 2131755083;
			
			// aapt resource value: 0x7f10004c
			public const int activity_chooser_view_content = 2131755084;
			
			// aapt resource value: 0x7f100031
			public const int add = 2131755057;
			
			// aapt resource value: 0x7f10000d
			public const int adjust_height = 2131755021;
			
			// aapt resource value: 0x7f10000e
			public const int adjust_width = 2131755022;
			
			// aapt resource value: 0x7f100058
			public const int alertTitle = 2131755096;
			
			// aapt resource value: 0x7f100016
			public const int all = 2131755030;
			
			// aapt resource value: 0x7f10003a
			public const int always = 2131755066;
			
			// aapt resource value: 0x7f10007c
			public const int animatedWrapperContainer = 2131755132;
			
			// aapt resource value: 0x7f1000e7
			public const int appbar = 2131755239;
			
			// aapt resource value: 0x7f100013
			public const int auto = 2131755027;
			
			// aapt resource value: 0x7f100038
			public const int beginning = 2131755064;
			
			// aapt resource value: 0x7f100017
			public const int bottom = 2131755031;
			
			// aapt resource value: 0x7f100053
			public const int buttonPanel = 2131755091;
			
			// aapt resource value: 0x7f10009f
			public const int button_add_response = 2131755167;
			
			// aapt resource value: 0x7f10009a
			public const int button_attachment = 2131755162;
			
			// aapt resource value: 0x7f1000a4
			public const int button_login = 2131755172;
			
			// aapt resource value: 0x7f1000a0
			public const int button_refresh = 2131755168;
			
			// aapt resource value: 0x7f10009b
			public const int button_send = 2131755163;
			
			// aapt resource value: 0x7f1000a8
			public const int button_update = 2131755176;
			
			// aapt resource value: 0x7f100090
			public const int calendarView = 2131755152;
			
			// aapt resource value: 0x7f1000d8
			public const int cancel_action = 2131755224;
			
			// aapt resource value: 0x7f100081
			public const int card_view = 2131755137;
			
			// aapt resource value: 0x7f10001d
			public const int center = 2131755037;
			
			// aapt resource value: 0x7f10001f
			public const int center_horizontal = 2131755039;
			
			// aapt resource value: 0x7f100020
			public const int center_vertical = 2131755040;
			
			// aapt resource value: 0x7f100061
			public const int checkbox = 2131755105;
			
			// aapt resource value: 0x7f10007f
			public const int checkview = 2131755135;
			
			// aapt resource value: 0x7f1000de
			public const int chronometer = 2131755230;
			
			// aapt resource value: 0x7f100021
			public const int clip_horizontal = 2131755041;
			
			// aapt resource value: 0x7f100022
			public const int clip_vertical = 2131755042;
			
			// aapt resource value: 0x7f10003b
			public const int collapseActionView = 2131755067;
			
			// aapt resource value: 0x7f100059
			public const int contentPanel = 2131755097;
			
			// aapt resource value: 0x7f1000b4
			public const int content_frame = 2131755188;
			
			// aapt resource value: 0x7f10005f
			public const int custom = 2131755103;
			
			// aapt resource value: 0x7f10005e
			public const int customPanel = 2131755102;
			
			// aapt resource value: 0x7f100014
			public const int dark = 2131755028;
			
			// aapt resource value: 0x7f100068
			public const int decor_content_parent = 2131755112;
			
			// aapt resource value: 0x7f10004f
			public const int default_activity_button = 2131755087;
			
			// aapt resource value: 0x7f100083
			public const int design_bottom_sheet = 2131755139;
			
			// aapt resource value: 0x7f10008a
			public const int design_menu_item_action_area = 2131755146;
			
			// aapt resource value: 0x7f100089
			public const int design_menu_item_action_area_stub = 2131755145;
			
			// aapt resource value: 0x7f100088
			public const int design_menu_item_text = 2131755144;
			
			// aapt resource value: 0x7f100087
			public const int design_navigation_view = 2131755143;
			
			// aapt resource value: 0x7f10002b
			public const int disableHome = 2131755051;
			
			// aapt resource value: 0x7f10008d
			public const int dismiss_overlay_button = 2131755149;
			
			// aapt resource value: 0x7f10008c
			public const int dismiss_overlay_explain = 2131755148;
			
			// aapt resource value: 0x7f1000b2
			public const int drawer_layout = 2131755186;
			
			// aapt resource value: 0x7f10006c
			public const int edit_query = 2131755116;
			
			// aapt resource value: 0x7f100023
			public const int end = 2131755043;
			
			// aapt resource value: 0x7f1000e3
			public const int end_padder = 2131755235;
			
			// aapt resource value: 0x7f10003f
			public const int enterAlways = 2131755071;
			
			// aapt resource value: 0x7f100040
			public const int enterAlwaysCollapsed = 2131755072;
			
			// aapt resource value: 0x7f100041
			public const int exitUntilCollapsed = 2131755073;
			
			// aapt resource value: 0x7f10004d
			public const int expand_activities_button = 2131755085;
			
			// aapt resource value: 0x7f100060
			public const int expanded_menu = 2131755104;
			
			// aapt resource value: 0x7f100024
			public const int fill = 2131755044;
			
			// aapt resource value: 0x7f100025
			public const int fill_horizontal = 2131755045;
			
			// aapt resource value: 0x7f100026
			public const int fill_vertical = 2131755046;
			
			// aapt resource value: 0x7f10001e
			public const int fit = 2131755038;
			
			// aapt resource value: 0x7f100047
			public const int @fixed = 2131755079;
			
			// aapt resource value: 0x7f10001b
			public const int height = 2131755035;
			
			// aapt resource value: 0x7f100005
			public const int home = 2131755013;
			
			// aapt resource value: 0x7f10002c
			public const int homeAsUp = 2131755052;
			
			// aapt resource value: 0x7f100051
			public const int icon = 2131755089;
			
			// aapt resource value: 0x7f100010
			public const int icon_only = 2131755024;
			
			// aapt resource value: 0x7f10003c
			public const int ifRoom = 2131755068;
			
			// aapt resource value: 0x7f10004e
			public const int image = 2131755086;
			
			// aapt resource value: 0x7f10007a
			public const int btnSelectThumb = 2131755130;
			
			// aapt resource value: 0x7f10007b
			public const int btnSelectImage = 2131755131;
			
			// aapt resource value: 0x7f1000d4
			public const int image_view_row_icon = 2131755220;
			
			// aapt resource value: 0x7f1000e2
			public const int info = 2131755234;
			
			// aapt resource value: 0x7f100096
			public const int input_email = 2131755158;
			
			// aapt resource value: 0x7f100098
			public const int input_message = 2131755160;
			
			// aapt resource value: 0x7f100095
			public const int input_name = 2131755157;
			
			// aapt resource value: 0x7f1000a3
			public const int input_password = 2131755171;
			
			// aapt resource value: 0x7f100097
			public const int input_subject = 2131755159;
			
			// aapt resource value: 0x7f100000
			public const int item_touch_helper_previous_elevation = 2131755008;
			
			// aapt resource value: 0x7f1000aa
			public const int label_author = 2131755178;
			
			// aapt resource value: 0x7f1000ab
			public const int label_date = 2131755179;
			
			// aapt resource value: 0x7f10009d
			public const int label_last_updated = 2131755165;
			
			// aapt resource value: 0x7f100092
			public const int label_message = 2131755154;
			
			// aapt resource value: 0x7f1000ac
			public const int label_text = 2131755180;
			
			// aapt resource value: 0x7f1000a6
			public const int label_title = 2131755174;
			
			// aapt resource value: 0x7f1000a7
			public const int label_version = 2131755175;
			
			// aapt resource value: 0x7f100018
			public const int left = 2131755032;
			
			// aapt resource value: 0x7f100015
			public const int light = 2131755029;
			
			// aapt resource value: 0x7f1000dc
			public const int line1 = 2131755228;
			
			// aapt resource value: 0x7f1000e0
			public const int line3 = 2131755232;
			
			// aapt resource value: 0x7f100028
			public const int listMode = 2131755048;
			
			// aapt resource value: 0x7f1000ad
			public const int list_attachments = 2131755181;
			
			// aapt resource value: 0x7f1000a1
			public const int list_feedback_messages = 2131755169;
			
			// aapt resource value: 0x7f100050
			public const int list_item = 2131755088;
			
			// aapt resource value: 0x7f100079
			public const int simpleExpandableListView = 2131755129;
			
			// aapt resource value: 0x7f10008f
			public const int expandableListView = 2131755151;
			
			// aapt resource value: 0x7f1000b0
			public const int loadingImage = 2131755184;
			
			// aapt resource value: 0x7f1000ae
			public const int loadingProgressBar = 2131755182;
			
			// aapt resource value: 0x7f1000b1
			public const int loadingProgressWheel = 2131755185;
			
			// aapt resource value: 0x7f1000e4
			public const int main_content = 2131755236;
			
			// aapt resource value: 0x7f1000b3
			public const int main_frame = 2131755187;
			
			// aapt resource value: 0x7f1000da
			public const int media_actions = 2131755226;
			
			// aapt resource value: 0x7f10008e
			public const int message = 2131755150;
			
			// aapt resource value: 0x7f100039
			public const int middle = 2131755065;
			
			// aapt resource value: 0x7f100046
			public const int mini = 2131755078;
			
			// aapt resource value: 0x7f1000c4
			public const int mr_art = 2131755204;
			
			// aapt resource value: 0x7f1000b9
			public const int mr_chooser_list = 2131755193;
			
			// aapt resource value: 0x7f1000bc
			public const int mr_chooser_route_desc = 2131755196;
			
			// aapt resource value: 0x7f1000ba
			public const int mr_chooser_route_icon = 2131755194;
			
			// aapt resource value: 0x7f1000bb
			public const int mr_chooser_route_name = 2131755195;
			
			// aapt resource value: 0x7f1000c1
			public const int mr_close = 2131755201;
			
			// aapt resource value: 0x7f1000c7
			public const int mr_control_divider = 2131755207;
			
			// aapt resource value: 0x7f1000cd
			public const int mr_control_play_pause = 2131755213;
			
			// aapt resource value: 0x7f1000d0
			public const int mr_control_subtitle = 2131755216;
			
			// aapt resource value: 0x7f1000cf
			public const int mr_control_title = 2131755215;
			
			// aapt resource value: 0x7f1000ce
			public const int mr_control_title_container = 2131755214;
			
			// aapt resource value: 0x7f1000c2
			public const int mr_custom_control = 2131755202;
			
			// aapt resource value: 0x7f1000c3
			public const int mr_default_control = 2131755203;
			
			// aapt resource value: 0x7f1000be
			public const int mr_dialog_area = 2131755198;
			
			// aapt resource value: 0x7f1000bd
			public const int mr_expandable_area = 2131755197;
			
			// aapt resource value: 0x7f1000d1
			public const int mr_group_expand_collapse = 2131755217;
			
			// aapt resource value: 0x7f1000c5
			public const int mr_media_main_control = 2131755205;
			
			// aapt resource value: 0x7f1000c0
			public const int mr_name = 2131755200;
			
			// aapt resource value: 0x7f1000c6
			public const int mr_playback_control = 2131755206;
			
			// aapt resource value: 0x7f1000bf
			public const int mr_title_bar = 2131755199;
			
			// aapt resource value: 0x7f1000c8
			public const int mr_volume_control = 2131755208;
			
			// aapt resource value: 0x7f1000c9
			public const int mr_volume_group_list = 2131755209;
			
			// aapt resource value: 0x7f1000cb
			public const int mr_volume_item_icon = 2131755211;
			
			// aapt resource value: 0x7f1000cc
			public const int mr_volume_slider = 2131755212;
			
			// aapt resource value: 0x7f100032
			public const int multiply = 2131755058;
			
			// aapt resource value: 0x7f1000b5
			public const int listview_layout = 2131755189;
			
			// aapt resource value: 0x7f100086
			public const int navigation_header_container = 2131755142;
			
			// aapt resource value: 0x7f1000d2
			public const int navigation_view = 2131755218;
			
			// aapt resource value: 0x7f10003d
			public const int never = 2131755069;
			
			// aapt resource value: 0x7f10000f
			public const int none = 2131755023;
			
			// aapt resource value: 0x7f100029
			public const int normal = 2131755049;
			
			// aapt resource value: 0x7f100044
			public const int parallax = 2131755076;
			
			// aapt resource value: 0x7f100055
			public const int parentPanel = 2131755093;
			
			// aapt resource value: 0x7f100045
			public const int pin = 2131755077;
			
			// aapt resource value: 0x7f1000e5
			public const int plot1 = 2131755237;
			
			// aapt resource value: 0x7f1000e6
			public const int progressBar1 = 2131755238;
			
			// aapt resource value: 0x7f1000eb
			public const int rpCounter = 2131755243;
			
			// aapt resource value: 0x7f100006
			public const int progress_circular = 2131755014;
			
			// aapt resource value: 0x7f100007
			public const int progress_horizontal = 2131755015;
			
			// aapt resource value: 0x7f100063
			public const int radio = 2131755107;
			
			// aapt resource value: 0x7f100019
			public const int right = 2131755033;
			
			// aapt resource value: 0x7f100033
			public const int screen = 2131755059;
			
			// aapt resource value: 0x7f100042
			public const int scroll = 2131755074;
			
			// aapt resource value: 0x7f10005d
			public const int scrollIndicatorDown = 2131755101;
			
			// aapt resource value: 0x7f10005a
			public const int scrollIndicatorUp = 2131755098;
			
			// aapt resource value: 0x7f10005b
			public const int scrollView = 2131755099;
			
			// aapt resource value: 0x7f100048
			public const int scrollable = 2131755080;
			
			// aapt resource value: 0x7f10006e
			public const int search_badge = 2131755118;
			
			// aapt resource value: 0x7f10006d
			public const int search_bar = 2131755117;
			
			// aapt resource value: 0x7f10006f
			public const int search_button = 2131755119;
			
			// aapt resource value: 0x7f100074
			public const int search_close_btn = 2131755124;
			
			// aapt resource value: 0x7f100070
			public const int search_edit_frame = 2131755120;
			
			// aapt resource value: 0x7f100076
			public const int search_go_btn = 2131755126;
			
			// aapt resource value: 0x7f100071
			public const int search_mag_icon = 2131755121;
			
			// aapt resource value: 0x7f100072
			public const int search_plate = 2131755122;
			
			// aapt resource value: 0x7f100073
			public const int search_src_text = 2131755123;
			
			// aapt resource value: 0x7f100077
			public const int search_voice_btn = 2131755127;
			
			// aapt resource value: 0x7f100078
			public const int select_dialog_listview = 2131755128;
			
			// aapt resource value: 0x7f100062
			public const int shortcut = 2131755106;
			
			// aapt resource value: 0x7f10002d
			public const int showCustom = 2131755053;
			
			// aapt resource value: 0x7f10002e
			public const int showHome = 2131755054;
			
			// aapt resource value: 0x7f10002f
			public const int showTitle = 2131755055;
			
			// aapt resource value: 0x7f100085
			public const int snackbar_action = 2131755141;
			
			// aapt resource value: 0x7f100084
			public const int snackbar_text = 2131755140;
			
			// aapt resource value: 0x7f100043
			public const int snap = 2131755075;
			
			// aapt resource value: 0x7f100054
			public const int spacer = 2131755092;
			
			// aapt resource value: 0x7f100008
			public const int split_action_bar = 2131755016;
			
			// aapt resource value: 0x7f100034
			public const int src_atop = 2131755060;
			
			// aapt resource value: 0x7f100035
			public const int src_in = 2131755061;
			
			// aapt resource value: 0x7f100036
			public const int src_over = 2131755062;
			
			// aapt resource value: 0x7f100011
			public const int standard = 2131755025;
			
			// aapt resource value: 0x7f100027
			public const int start = 2131755047;
			
			// aapt resource value: 0x7f1000d9
			public const int status_bar_latest_event_content = 2131755225;
			
			// aapt resource value: 0x7f100064
			public const int submenuarrow = 2131755108;
			
			// aapt resource value: 0x7f100075
			public const int submit_area = 2131755125;
			
			// aapt resource value: 0x7f10002a
			public const int tabMode = 2131755050;
			
			// aapt resource value: 0x7f1000e1
			public const int text = 2131755233;
			
			// aapt resource value: 0x7f1000df
			public const int text2 = 2131755231;
			
			// aapt resource value: 0x7f10005c
			public const int textSpacerNoButtons = 2131755100;
			
			// aapt resource value: 0x7f1000ec
			public const int textView1 = 2131755244;
			
			// aapt resource value: 0x7f1000ed
			public const int textView3 = 2131755245;
			
			// aapt resource value: 0x7f1000af
			public const int textViewStatus = 2131755183;
			
			// aapt resource value: 0x7f1000d5
			public const int text_container = 2131755221;
			
			// aapt resource value: 0x7f1000a2
			public const int text_headline = 2131755170;
			
			// aapt resource value: 0x7f10008b
			public const int text_input_password_toggle = 2131755147;
			
			// aapt resource value: 0x7f1000d6
			public const int text_view_username = 2131755222;
			
			// aapt resource value: 0x7f10007e
			public const int textview = 2131755134;
			
			// aapt resource value: 0x7f1000dd
			public const int time = 2131755229;
			
			// aapt resource value: 0x7f100052
			public const int title = 2131755090;
			
			// aapt resource value: 0x7f100057
			public const int title_template = 2131755095;
			
			// aapt resource value: 0x7f1000e8
			public const int toolbar = 2131755240;
			
			// aapt resource value: 0x7f10001a
			public const int top = 2131755034;
			
			// aapt resource value: 0x7f100056
			public const int topPanel = 2131755094;
			
			// aapt resource value: 0x7f1000d3
			public const int top_bar = 2131755219;
			
			// aapt resource value: 0x7f100082
			public const int touch_outside = 2131755138;
			
			// aapt resource value: 0x7f100009
			public const int up = 2131755017;
			
			// aapt resource value: 0x7f100030
			public const int useLogo = 2131755056;
			
			// aapt resource value: 0x7f100080
			public const int valueview = 2131755136;
			
			// aapt resource value: 0x7f100091
			public const int viewPagerView = 2131755153;
			
			// aapt resource value: 0x7f1000a5
			public const int view_header = 2131755173;
			
			// aapt resource value: 0x7f10000a
			public const int view_offset_helper = 2131755018;
			
			// aapt resource value: 0x7f1000ca
			public const int volume_item_container = 2131755210;
			
			// aapt resource value: 0x7f1000a9
			public const int web_update_details = 2131755177;
			
			// aapt resource value: 0x7f100012
			public const int wide = 2131755026;
			
			// aapt resource value: 0x7f10001c
			public const int width = 2131755036;
			
			// aapt resource value: 0x7f10003e
			public const int withText = 2131755070;
			
			// aapt resource value: 0x7f100037
			public const int wrap_content = 2131755063;
			
			// aapt resource value: 0x7f100099
			public const int wrapper_attachments = 2131755161;
			
			// aapt resource value: 0x7f100094
			public const int wrapper_feedback = 2131755156;
			
			// aapt resource value: 0x7f100093
			public const int wrapper_feedback_scroll = 2131755155;
			
			// aapt resource value: 0x7f10009c
			public const int wrapper_messages = 2131755164;
			
			// aapt resource value: 0x7f10009e
			public const int wrapper_messages_buttons = 2131755166;
			
			public const int anchorPoint = 2131755255;
			public const int ankleStrap = 2131755256;
			public const int arms = 2131755257;
			public const int averageResistance = 2131755258;
			public const int back = 2131755259;
			public const int band = 2131755260;
			public const int bigImage = 2131755261;
			public const int btnAdd = 2131755262;
			public const int btnCancel = 2131755263;
			public const int btnDeleteWorkout = 2131755264;
			public const int btnEnd = 2131755265;
			public const int btnExerciseSettings = 2131755266;
			public const int btnFacebook = 2131755267;
			public const int btnGo = 2131755268;
			public const int btnGoogle = 2131755269;
			public const int btnMicrosoft = 2131755270;
			public const int btnReset = 2131755271;
			public const int btnRestore = 2131755272;
			public const int btnSave = 2131755273;
			public const int btnSign = 2131755274;
			public const int btnTwitter = 2131755275;
			public const int calories = 2131755276;
			public const int chest = 2131755277;
			public const int color = 2131755278;
			public const int core = 2131755279;
			public const int defaultRestTime = 2131755280;
			public const int doorAnchor = 2131755281;
			public const int exercise = 2131755282;
			public const int inChart = 2131755283;
			public const int legs = 2131755284;
			public const int listview = 2131755285;
			public const int maxResistance = 2131755286;
			public const int minResistance = 2131755287;
			public const int muscle = 2131755288;
			public const int name = 2131755289;
			public const int nbBands = 2131755290;
			public const int nbSets = 2131755291;
			public const int oneSided = 2131755292;
			public const int position = 2131755293;
			public const int price = 2131755294;
			public const int proText = 2131755295;
			public const int progress = 2131755296;
			public const int rating = 2131755297;
			public const int ratingBar = 2131755298;
			public const int rest = 2131755299;
			public const int restBetweenSets = 2131755300;
			public const int set = 2131755301;
			public const int setLength = 2131755302;
			public const int setType = 2131755303;
			public const int shoulders = 2131755304;
			public const int smallImage = 2131755305;
			public const int tensionType = 2131755306;
			public const int timeChangingBands = 2131755307;
			public const int timeChangingPosition = 2131755308;
			public const int timeToChangeSides = 2131755309;
			public const int unitSystem = 2131755310;
			public const int units = 2131755311;
			public const int weight = 2131755312;
			public const int workoutTime = 2131755313;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Integer
		{
			
			// aapt resource value: 0x7f090008
			public const int abc_config_activityDefaultDur = 2131296264;
			
			// aapt resource value: 0x7f090009
			public const int abc_config_activityShortDur = 2131296265;
			
			// aapt resource value: 0x7f090001
			public const int action_choose_expand_full_duration = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int action_chooser_anim_duration = 2131296258;
			
			// aapt resource value: 0x7f090003
			public const int action_chooser_bounce_delay = 2131296259;
			
			// aapt resource value: 0x7f090004
			public const int action_chooser_confirmation_duration = 2131296260;
			
			// aapt resource value: 0x7f09000d
			public const int app_bar_elevation_anim_duration = 2131296269;
			
			// aapt resource value: 0x7f09000e
			public const int bottom_sheet_slide_duration = 2131296270;
			
			// aapt resource value: 0x7f09000a
			public const int cancel_button_image_alpha = 2131296266;
			
			// aapt resource value: 0x7f09000c
			public const int design_snackbar_text_max_lines = 2131296268;
			
			// aapt resource value: 0x7f090000
			public const int google_play_services_version = 2131296256;
			
			// aapt resource value: 0x7f090005
			public const int mr_controller_volume_group_list_animation_duration_ms = 2131296261;
			
			// aapt resource value: 0x7f090006
			public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131296262;
			
			// aapt resource value: 0x7f090007
			public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131296263;
			
			// aapt resource value: 0x7f09000b
			public const int status_bar_notification_info_maxnum = 2131296267;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public partial class Interpolator
		{
			
			// aapt resource value: 0x7f060000
			public const int generic_confirmation_animation_interpolator_0 = 2131099648;
			
			// aapt resource value: 0x7f060001
			public const int generic_confirmation_animation_interpolator_1 = 2131099649;
			
			// aapt resource value: 0x7f060002
			public const int generic_confirmation_animation_interpolator_2 = 2131099650;
			
			// aapt resource value: 0x7f060003
			public const int generic_confirmation_animation_interpolator_3 = 2131099651;
			
			// aapt resource value: 0x7f060004
			public const int mr_fast_out_slow_in = 2131099652;
			
			// aapt resource value: 0x7f060005
			public const int mr_linear_out_slow_in = 2131099653;
			
			// aapt resource value: 0x7f060006
			public const int open_on_phone_animation_interpolator_0 = 2131099654;
			
			// aapt resource value: 0x7f060007
			public const int open_on_phone_animation_interpolator_1 = 2131099655;
			
			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int abc_action_bar_title_item = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abc_action_bar_up_container = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abc_action_bar_view_list_nav_layout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int abc_action_menu_item_layout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int abc_action_menu_layout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int abc_action_mode_bar = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int abc_action_mode_close_item_material = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int abc_activity_chooser_view = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int abc_activity_chooser_view_list_item = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abc_alert_dialog_button_bar_material = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abc_alert_dialog_material = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abc_dialog_title_material = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abc_expanded_menu_layout = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abc_list_menu_item_checkbox = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abc_list_menu_item_icon = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abc_list_menu_item_layout = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abc_list_menu_item_radio = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abc_popup_menu_header_item_layout = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abc_popup_menu_item_layout = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abc_screen_content_include = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abc_screen_simple = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int abc_screen_simple_overlay_action_mode = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int abc_screen_toolbar = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int abc_search_dropdown_item_icons_2line = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int abc_search_view = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int abc_select_dialog_material = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int add_exercise_item = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int frag_addband = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int frag_addcustom = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int frag_addcustomitem = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int frag_addexercise = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int alert_dialog_wearable = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int band_item = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int frag_buy = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int calendarmonth = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int check_setting = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int color_setting = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int completed_workout_item = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int completedworkout = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int custom_select_workout_item = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int custom_workout = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int custom_workout_item = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int design_bottom_sheet_dialog = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int design_layout_snackbar = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int design_layout_snackbar_include = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int design_layout_tab_icon = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int design_layout_tab_text = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int design_menu_item_action_area = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int design_navigation_item = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int design_navigation_item_header = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int design_navigation_item_separator = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int design_navigation_item_subheader = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int design_navigation_menu = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int design_navigation_menu_item = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int design_text_input_password_icon = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int dismiss_overlay = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int dlg_rating = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int frag_equipment = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int error_layout = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int exercise_end_setting_item = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int exercise_header_item = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int exercise_setting_item = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int frag_exercisesettings = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int ExerciseTypeItem = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int frag_history = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int hockeyapp_activity_expiry_info = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int hockeyapp_activity_feedback = 2130903106;
			
			// aapt resource value: 0x7f030043
			public const int hockeyapp_activity_login = 2130903107;
			
			// aapt resource value: 0x7f030044
			public const int hockeyapp_activity_update = 2130903108;
			
			// aapt resource value: 0x7f030045
			public const int hockeyapp_fragment_update = 2130903109;
			
			// aapt resource value: 0x7f030046
			public const int hockeyapp_view_feedback_message = 2130903110;
			
			// aapt resource value: 0x7f030047
			public const int loading = 2130903111;
			
			// aapt resource value: 0x7f030048
			public const int loadingimage = 2130903112;
			
			// aapt resource value: 0x7f030049
			public const int loadingprogress = 2130903113;
			
			// aapt resource value: 0x7f03004a
			public const int frag_login = 2130903114;
			
			// aapt resource value: 0x7f03004b
			public const int Main = 2130903115;
			
			// aapt resource value: 0x7f03004c
			public const int main_menu_item = 2130903116;
			
			// aapt resource value: 0x7f03004d
			public const int mr_chooser_dialog = 2130903117;
			
			// aapt resource value: 0x7f03004e
			public const int mr_chooser_list_item = 2130903118;
			
			// aapt resource value: 0x7f03004f
			public const int mr_controller_material_dialog_b = 2130903119;
			
			// aapt resource value: 0x7f030050
			public const int mr_controller_volume_item = 2130903120;
			
			// aapt resource value: 0x7f030051
			public const int mr_playback_control = 2130903121;
			
			// aapt resource value: 0x7f030052
			public const int mr_volume_control = 2130903122;
			
			// aapt resource value: 0x7f030053
			public const int navigation = 2130903123;
			
			// aapt resource value: 0x7f030054
			public const int navigation_header = 2130903124;
			
			// aapt resource value: 0x7f030055
			public const int notification_media_action = 2130903125;
			
			// aapt resource value: 0x7f030056
			public const int notification_media_cancel_action = 2130903126;
			
			// aapt resource value: 0x7f030057
			public const int notification_template_big_media = 2130903127;
			
			// aapt resource value: 0x7f030058
			public const int notification_template_big_media_narrow = 2130903128;
			
			// aapt resource value: 0x7f030059
			public const int notification_template_lines = 2130903129;
			
			// aapt resource value: 0x7f03005a
			public const int notification_template_media = 2130903130;
			
			// aapt resource value: 0x7f03005b
			public const int notification_template_part_chronometer = 2130903131;
			
			// aapt resource value: 0x7f03005c
			public const int notification_template_part_time = 2130903132;
			
			// aapt resource value: 0x7f03005d
			public const int frag_progress = 2130903133;
			
			// aapt resource value: 0x7f03005e
			public const int progress_settings_item = 2130903134;
			
			// aapt resource value: 0x7f03005f
			public const int frag_progresssettings = 2130903135;
			
			// aapt resource value: 0x7f030060
			public const int RestItem = 2130903136;
			
			// aapt resource value: 0x7f030061
			public const int select_dialog_item_material = 2130903137;
			
			// aapt resource value: 0x7f030062
			public const int select_dialog_multichoice_material = 2130903138;
			
			// aapt resource value: 0x7f030063
			public const int select_dialog_singlechoice_material = 2130903139;
			
			// aapt resource value: 0x7f030064
			public const int frag_selectcustom = 2130903140;
			
			// aapt resource value: 0x7f030065
			public const int separation_row = 2130903141;
			
			// aapt resource value: 0x7f030066
			public const int frag_settings = 2130903142;
			
			// aapt resource value: 0x7f030067
			public const int frag_startcustom = 2130903143;
			
			// aapt resource value: 0x7f030068
			public const int frag_startquick = 2130903144;
			
			// aapt resource value: 0x7f030069
			public const int support_simple_spinner_dropdown_item = 2130903145;
			
			// aapt resource value: 0x7f03006a
			public const int text_setting = 2130903146;
			
			// aapt resource value: 0x7f03006b
			public const int toolbar_actionbar = 2130903147;
			
			// aapt resource value: 0x7f03006c
			public const int watch_card_content = 2130903148;
			
			// aapt resource value: 0x7f03006d
			public const int frag_workout = 2130903149;
			
			// aapt resource value: 0x7f03006e
			public const int frag_workoutend = 2130903150;
			
			// aapt resource value: 0x7f03006f
			public const int frag_workoutsettings = 2130903151;
			
			public const int frag_selectexercise = 2130903152;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
			
			// aapt resource value: 0x7f110000
			public const int addcustom_cab = 2131820544;
			
			// aapt resource value: 0x7f110001
			public const int favorites_cab = 2131820545;
			
			// aapt resource value: 0x7f110002
			public const int workout_end = 2131820546;
			
			// aapt resource value: 0x7f110003
			public const int menu_frag_workout = 2131820547;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public partial class Raw
		{
			
			// aapt resource value: 0x7f080000
			public const int aaping = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int gtm_analytics = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int ping = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int wearable_app = 2131230723;
			
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
	}
}
#pragma warning restore 1591
