#pragma warning disable 1591

namespace GallaZa {
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
		}
		
		public class Animation {
			
			public const int animation_enter = 2130968584;
			
			public const int animation_leave = 2130968585;
			
			public const int animation_slide_down_bottom = 2130968586;
			
			public const int animation_slide_down_top = 2130968587;
			
			public const int animation_slide_up_bottom = 2130968588;
			
			public const int animation_slide_up_top = 2130968589;
			
			public const int down = 2130968576;
			
			public const int inLeft = 2130968577;
			
			public const int inRight = 2130968578;
			
			public const int left_in = 2130968590;
			
			public const int left_out = 2130968591;
			
			public const int outLeft = 2130968579;
			
			public const int outRight = 2130968580;
			
			public const int popDown = 2130968581;
			
			public const int popUp = 2130968582;
			
			public const int right_in = 2130968592;
			
			public const int right_out = 2130968593;
			
			public const int up = 2130968583;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public class Attribute {
			
			public const int actionBarDivider = 2130771996;
			
			public const int actionBarItemBackground = 2130771997;
			
			public const int actionBarSize = 2130771995;
			
			public const int actionBarSplitStyle = 2130771993;
			
			public const int actionBarStyle = 2130771992;
			
			public const int actionBarTabBarStyle = 2130771989;
			
			public const int actionBarTabStyle = 2130771988;
			
			public const int actionBarTabTextStyle = 2130771990;
			
			public const int actionBarWidgetTheme = 2130771994;
			
			public const int actionButtonStyle = 2130772040;
			
			public const int actionDropDownStyle = 2130772039;
			
			public const int actionMenuTextAppearance = 2130771998;
			
			public const int actionMenuTextColor = 2130771999;
			
			public const int actionModeBackground = 2130772002;
			
			public const int actionModeCloseButtonStyle = 2130772001;
			
			public const int actionModeCloseDrawable = 2130772004;
			
			public const int actionModePopupWindowStyle = 2130772006;
			
			public const int actionModeShareDrawable = 2130772005;
			
			public const int actionModeSplitBackground = 2130772003;
			
			public const int actionModeStyle = 2130772000;
			
			public const int actionOverflowButtonStyle = 2130771991;
			
			public const int actionSpinnerItemStyle = 2130772045;
			
			public const int activatedBackgroundIndicator = 2130772053;
			
			public const int activityChooserViewStyle = 2130772052;
			
			public const int background = 2130771984;
			
			public const int backgroundSplit = 2130771985;
			
			public const int backgroundStacked = 2130772061;
			
			public const int buttonStyleSmall = 2130772007;
			
			public const int cameraBearing = 2130771969;
			
			public const int cameraTargetLat = 2130771970;
			
			public const int cameraTargetLng = 2130771971;
			
			public const int cameraTilt = 2130771972;
			
			public const int cameraZoom = 2130771973;
			
			public const int customNavigationLayout = 2130772062;
			
			public const int displayOptions = 2130772056;
			
			public const int divider = 2130771987;
			
			public const int dividerVertical = 2130772038;
			
			public const int dropDownHintAppearance = 2130772054;
			
			public const int dropDownListViewStyle = 2130772042;
			
			public const int dropdownListPreferredItemHeight = 2130772044;
			
			public const int expandActivityOverflowButtonDrawable = 2130772077;
			
			public const int headerBackground = 2130772071;
			
			public const int height = 2130771986;
			
			public const int homeAsUpIndicator = 2130772041;
			
			public const int homeLayout = 2130772063;
			
			public const int horizontalDivider = 2130772069;
			
			public const int icon = 2130772059;
			
			public const int iconifiedByDefault = 2130772078;
			
			public const int indeterminateProgressStyle = 2130772065;
			
			public const int initialActivityCount = 2130772076;
			
			public const int itemBackground = 2130772072;
			
			public const int itemIconDisabledAlpha = 2130772074;
			
			public const int itemPadding = 2130772067;
			
			public const int itemTextAppearance = 2130772068;
			
			public const int listPopupWindowStyle = 2130772051;
			
			public const int listPreferredItemHeightSmall = 2130772032;
			
			public const int listPreferredItemPaddingLeft = 2130772033;
			
			public const int listPreferredItemPaddingRight = 2130772034;
			
			public const int logo = 2130772060;
			
			public const int mapType = 2130771968;
			
			public const int navigationMode = 2130772055;
			
			public const int popupMenuStyle = 2130772043;
			
			public const int preserveIconSpacing = 2130772075;
			
			public const int progressBarPadding = 2130772066;
			
			public const int progressBarStyle = 2130772064;
			
			public const int queryHint = 2130772079;
			
			public const int searchAutoCompleteTextView = 2130772018;
			
			public const int searchDropdownBackground = 2130772019;
			
			public const int searchResultListItemHeight = 2130772029;
			
			public const int searchViewCloseIcon = 2130772020;
			
			public const int searchViewEditQuery = 2130772024;
			
			public const int searchViewEditQueryBackground = 2130772025;
			
			public const int searchViewGoIcon = 2130772021;
			
			public const int searchViewSearchIcon = 2130772022;
			
			public const int searchViewTextField = 2130772026;
			
			public const int searchViewTextFieldRight = 2130772027;
			
			public const int searchViewVoiceIcon = 2130772023;
			
			public const int selectableItemBackground = 2130772008;
			
			public const int spinnerDropDownItemStyle = 2130772017;
			
			public const int spinnerItemStyle = 2130772016;
			
			public const int subtitle = 2130772058;
			
			public const int subtitleTextStyle = 2130771983;
			
			public const int textAppearanceLargePopupMenu = 2130772010;
			
			public const int textAppearanceListItemSmall = 2130772035;
			
			public const int textAppearanceSearchResultSubtitle = 2130772031;
			
			public const int textAppearanceSearchResultTitle = 2130772030;
			
			public const int textAppearanceSmall = 2130772012;
			
			public const int textAppearanceSmallPopupMenu = 2130772011;
			
			public const int textColorPrimary = 2130772013;
			
			public const int textColorPrimaryDisableOnly = 2130772014;
			
			public const int textColorPrimaryInverse = 2130772015;
			
			public const int textColorSearchUrl = 2130772028;
			
			public const int title = 2130772057;
			
			public const int titleTextStyle = 2130771982;
			
			public const int uiCompass = 2130771974;
			
			public const int uiRotateGestures = 2130771975;
			
			public const int uiScrollGestures = 2130771976;
			
			public const int uiTiltGestures = 2130771977;
			
			public const int uiZoomControls = 2130771978;
			
			public const int uiZoomGestures = 2130771979;
			
			public const int useViewLifecycle = 2130771980;
			
			public const int verticalDivider = 2130772070;
			
			public const int windowActionBar = 2130772047;
			
			public const int windowActionBarOverlay = 2130772048;
			
			public const int windowActionModeOverlay = 2130772049;
			
			public const int windowAnimationStyle = 2130772073;
			
			public const int windowContentOverlay = 2130772009;
			
			public const int windowMinWidthMajor = 2130772036;
			
			public const int windowMinWidthMinor = 2130772037;
			
			public const int windowNoTitle = 2130772046;
			
			public const int windowSplitActionBar = 2130772050;
			
			public const int zOrderOnTop = 2130771981;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Boolean {
			
			public const int abs__action_bar_embed_tabs = 2131296256;
			
			public const int abs__action_bar_expanded_action_views_exclusive = 2131296258;
			
			public const int abs__config_actionMenuItemAllCaps = 2131296260;
			
			public const int abs__config_allowActionMenuItemTextWithIcon = 2131296261;
			
			public const int abs__config_showMenuShortcutsWhenKeyboardPresent = 2131296259;
			
			public const int abs__split_action_bar_is_narrow = 2131296257;
			
			static Boolean() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f05000a
			public const int abs__background_holo_dark = 2131099658;
			
			// aapt resource value: 0x7f05000b
			public const int abs__background_holo_light = 2131099659;
			
			// aapt resource value: 0x7f05000e
			public const int abs__bright_foreground_disabled_holo_dark = 2131099662;
			
			// aapt resource value: 0x7f05000f
			public const int abs__bright_foreground_disabled_holo_light = 2131099663;
			
			// aapt resource value: 0x7f05000c
			public const int abs__bright_foreground_holo_dark = 2131099660;
			
			// aapt resource value: 0x7f05000d
			public const int abs__bright_foreground_holo_light = 2131099661;
			
			// aapt resource value: 0x7f050010
			public const int abs__primary_text_disable_only_holo_dark = 2131099664;
			
			// aapt resource value: 0x7f050011
			public const int abs__primary_text_disable_only_holo_light = 2131099665;
			
			// aapt resource value: 0x7f050012
			public const int abs__primary_text_holo_dark = 2131099666;
			
			// aapt resource value: 0x7f050013
			public const int abs__primary_text_holo_light = 2131099667;
			
			// aapt resource value: 0x7f050009
			public const int common_action_bar_splitter = 2131099657;
			
			// aapt resource value: 0x7f050000
			public const int common_signin_btn_dark_text_default = 2131099648;
			
			// aapt resource value: 0x7f050002
			public const int common_signin_btn_dark_text_disabled = 2131099650;
			
			// aapt resource value: 0x7f050003
			public const int common_signin_btn_dark_text_focused = 2131099651;
			
			// aapt resource value: 0x7f050001
			public const int common_signin_btn_dark_text_pressed = 2131099649;
			
			// aapt resource value: 0x7f050008
			public const int common_signin_btn_default_background = 2131099656;
			
			// aapt resource value: 0x7f050004
			public const int common_signin_btn_light_text_default = 2131099652;
			
			// aapt resource value: 0x7f050006
			public const int common_signin_btn_light_text_disabled = 2131099654;
			
			// aapt resource value: 0x7f050007
			public const int common_signin_btn_light_text_focused = 2131099655;
			
			// aapt resource value: 0x7f050005
			public const int common_signin_btn_light_text_pressed = 2131099653;
			
			// aapt resource value: 0x7f050014
			public const int common_signin_btn_text_dark = 2131099668;
			
			// aapt resource value: 0x7f050015
			public const int common_signin_btn_text_light = 2131099669;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Dimension {
			
			public const int abs__action_bar_default_height = 2131361793;
			
			public const int abs__action_bar_icon_vertical_padding = 2131361794;
			
			public const int abs__action_bar_subtitle_bottom_margin = 2131361798;
			
			public const int abs__action_bar_subtitle_text_size = 2131361796;
			
			public const int abs__action_bar_subtitle_top_margin = 2131361797;
			
			public const int abs__action_bar_title_text_size = 2131361795;
			
			public const int abs__action_button_min_width = 2131361799;
			
			public const int abs__config_prefDialogWidth = 2131361792;
			
			public const int abs__dialog_min_width_major = 2131361805;
			
			public const int abs__dialog_min_width_minor = 2131361806;
			
			public const int abs__dropdownitem_icon_width = 2131361802;
			
			public const int abs__dropdownitem_text_padding_left = 2131361800;
			
			public const int abs__dropdownitem_text_padding_right = 2131361801;
			
			public const int abs__search_view_preferred_width = 2131361804;
			
			public const int abs__search_view_text_min_width = 2131361803;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public class Drawable {
			
			public const int abc_textfield_search_default_mtrl_alpha = 2130837664;
			
			public const int abs__ab_bottom_solid_dark_holo = 2130837504;
			
			public const int abs__ab_bottom_solid_inverse_holo = 2130837505;
			
			public const int abs__ab_bottom_solid_light_holo = 2130837506;
			
			public const int abs__ab_bottom_transparent_dark_holo = 2130837507;
			
			public const int abs__ab_bottom_transparent_light_holo = 2130837508;
			
			public const int abs__ab_share_pack_holo_dark = 2130837509;
			
			public const int abs__ab_share_pack_holo_light = 2130837510;
			
			public const int abs__ab_solid_dark_holo = 2130837511;
			
			public const int abs__ab_solid_light_holo = 2130837512;
			
			public const int abs__ab_solid_shadow_holo = 2130837513;
			
			public const int abs__ab_stacked_solid_dark_holo = 2130837514;
			
			public const int abs__ab_stacked_solid_light_holo = 2130837515;
			
			public const int abs__ab_stacked_transparent_dark_holo = 2130837516;
			
			public const int abs__ab_stacked_transparent_light_holo = 2130837517;
			
			public const int abs__ab_transparent_dark_holo = 2130837518;
			
			public const int abs__ab_transparent_light_holo = 2130837519;
			
			public const int abs__activated_background_holo_dark = 2130837520;
			
			public const int abs__activated_background_holo_light = 2130837521;
			
			public const int abs__btn_cab_done_default_holo_dark = 2130837522;
			
			public const int abs__btn_cab_done_default_holo_light = 2130837523;
			
			public const int abs__btn_cab_done_focused_holo_dark = 2130837524;
			
			public const int abs__btn_cab_done_focused_holo_light = 2130837525;
			
			public const int abs__btn_cab_done_holo_dark = 2130837526;
			
			public const int abs__btn_cab_done_holo_light = 2130837527;
			
			public const int abs__btn_cab_done_pressed_holo_dark = 2130837528;
			
			public const int abs__btn_cab_done_pressed_holo_light = 2130837529;
			
			public const int abs__cab_background_bottom_holo_dark = 2130837530;
			
			public const int abs__cab_background_bottom_holo_light = 2130837531;
			
			public const int abs__cab_background_top_holo_dark = 2130837532;
			
			public const int abs__cab_background_top_holo_light = 2130837533;
			
			public const int abs__ic_ab_back_holo_dark = 2130837534;
			
			public const int abs__ic_ab_back_holo_light = 2130837535;
			
			public const int abs__ic_cab_done_holo_dark = 2130837536;
			
			public const int abs__ic_cab_done_holo_light = 2130837537;
			
			public const int abs__ic_clear = 2130837538;
			
			public const int abs__ic_clear_disabled = 2130837539;
			
			public const int abs__ic_clear_holo_light = 2130837540;
			
			public const int abs__ic_clear_normal = 2130837541;
			
			public const int abs__ic_clear_search_api_disabled_holo_light = 2130837542;
			
			public const int abs__ic_clear_search_api_holo_light = 2130837543;
			
			public const int abs__ic_commit_search_api_holo_dark = 2130837544;
			
			public const int abs__ic_commit_search_api_holo_light = 2130837545;
			
			public const int abs__ic_go = 2130837546;
			
			public const int abs__ic_go_search_api_holo_light = 2130837547;
			
			public const int abs__ic_menu_moreoverflow_holo_dark = 2130837548;
			
			public const int abs__ic_menu_moreoverflow_holo_light = 2130837549;
			
			public const int abs__ic_menu_moreoverflow_normal_holo_dark = 2130837550;
			
			public const int abs__ic_menu_moreoverflow_normal_holo_light = 2130837551;
			
			public const int abs__ic_menu_share_holo_dark = 2130837552;
			
			public const int abs__ic_menu_share_holo_light = 2130837553;
			
			public const int abs__ic_search = 2130837554;
			
			public const int abs__ic_search_api_holo_light = 2130837555;
			
			public const int abs__ic_voice_search = 2130837556;
			
			public const int abs__ic_voice_search_api_holo_light = 2130837557;
			
			public const int abs__item_background_holo_dark = 2130837558;
			
			public const int abs__item_background_holo_light = 2130837559;
			
			public const int abs__list_activated_holo = 2130837560;
			
			public const int abs__list_divider_holo_dark = 2130837561;
			
			public const int abs__list_divider_holo_light = 2130837562;
			
			public const int abs__list_focused_holo = 2130837563;
			
			public const int abs__list_longpressed_holo = 2130837564;
			
			public const int abs__list_pressed_holo_dark = 2130837565;
			
			public const int abs__list_pressed_holo_light = 2130837566;
			
			public const int abs__list_selector_background_transition_holo_dark = 2130837567;
			
			public const int abs__list_selector_background_transition_holo_light = 2130837568;
			
			public const int abs__list_selector_disabled_holo_dark = 2130837569;
			
			public const int abs__list_selector_disabled_holo_light = 2130837570;
			
			public const int abs__list_selector_holo_dark = 2130837571;
			
			public const int abs__list_selector_holo_light = 2130837572;
			
			public const int abs__menu_dropdown_panel_holo_dark = 2130837573;
			
			public const int abs__menu_dropdown_panel_holo_light = 2130837574;
			
			public const int abs__progress_bg_holo_dark = 2130837575;
			
			public const int abs__progress_bg_holo_light = 2130837576;
			
			public const int abs__progress_horizontal_holo_dark = 2130837577;
			
			public const int abs__progress_horizontal_holo_light = 2130837578;
			
			public const int abs__progress_medium_holo = 2130837579;
			
			public const int abs__progress_primary_holo_dark = 2130837580;
			
			public const int abs__progress_primary_holo_light = 2130837581;
			
			public const int abs__progress_secondary_holo_dark = 2130837582;
			
			public const int abs__progress_secondary_holo_light = 2130837583;
			
			public const int abs__search_dropdown_dark = 2130837584;
			
			public const int abs__search_dropdown_light = 2130837585;
			
			public const int abs__spinner_48_inner_holo = 2130837586;
			
			public const int abs__spinner_48_outer_holo = 2130837587;
			
			public const int abs__spinner_ab_default_holo_dark = 2130837588;
			
			public const int abs__spinner_ab_default_holo_light = 2130837589;
			
			public const int abs__spinner_ab_disabled_holo_dark = 2130837590;
			
			public const int abs__spinner_ab_disabled_holo_light = 2130837591;
			
			public const int abs__spinner_ab_focused_holo_dark = 2130837592;
			
			public const int abs__spinner_ab_focused_holo_light = 2130837593;
			
			public const int abs__spinner_ab_holo_dark = 2130837594;
			
			public const int abs__spinner_ab_holo_light = 2130837595;
			
			public const int abs__spinner_ab_pressed_holo_dark = 2130837596;
			
			public const int abs__spinner_ab_pressed_holo_light = 2130837597;
			
			public const int abs__tab_indicator_ab_holo = 2130837598;
			
			public const int abs__tab_selected_focused_holo = 2130837599;
			
			public const int abs__tab_selected_holo = 2130837600;
			
			public const int abs__tab_selected_pressed_holo = 2130837601;
			
			public const int abs__tab_unselected_pressed_holo = 2130837602;
			
			public const int abs__textfield_search_default_holo_dark = 2130837603;
			
			public const int abs__textfield_search_default_holo_light = 2130837604;
			
			public const int abs__textfield_search_right_default_holo_dark = 2130837605;
			
			public const int abs__textfield_search_right_default_holo_light = 2130837606;
			
			public const int abs__textfield_search_right_selected_holo_dark = 2130837607;
			
			public const int abs__textfield_search_right_selected_holo_light = 2130837608;
			
			public const int abs__textfield_search_selected_holo_dark = 2130837609;
			
			public const int abs__textfield_search_selected_holo_light = 2130837610;
			
			public const int abs__textfield_searchview_holo_dark = 2130837611;
			
			public const int abs__textfield_searchview_holo_light = 2130837612;
			
			public const int abs__textfield_searchview_right_holo_dark = 2130837613;
			
			public const int abs__textfield_searchview_right_holo_light = 2130837614;
			
			public const int abs__toast_frame = 2130837615;
			
			public const int common_signin_btn_icon_dark = 2130837616;
			
			public const int common_signin_btn_icon_disabled_dark = 2130837617;
			
			public const int common_signin_btn_icon_disabled_focus_dark = 2130837618;
			
			public const int common_signin_btn_icon_disabled_focus_light = 2130837619;
			
			public const int common_signin_btn_icon_disabled_light = 2130837620;
			
			public const int common_signin_btn_icon_focus_dark = 2130837621;
			
			public const int common_signin_btn_icon_focus_light = 2130837622;
			
			public const int common_signin_btn_icon_light = 2130837623;
			
			public const int common_signin_btn_icon_normal_dark = 2130837624;
			
			public const int common_signin_btn_icon_normal_light = 2130837625;
			
			public const int common_signin_btn_icon_pressed_dark = 2130837626;
			
			public const int common_signin_btn_icon_pressed_light = 2130837627;
			
			public const int common_signin_btn_text_dark = 2130837628;
			
			public const int common_signin_btn_text_disabled_dark = 2130837629;
			
			public const int common_signin_btn_text_disabled_focus_dark = 2130837630;
			
			public const int common_signin_btn_text_disabled_focus_light = 2130837631;
			
			public const int common_signin_btn_text_disabled_light = 2130837632;
			
			public const int common_signin_btn_text_focus_dark = 2130837633;
			
			public const int common_signin_btn_text_focus_light = 2130837634;
			
			public const int common_signin_btn_text_light = 2130837635;
			
			public const int common_signin_btn_text_normal_dark = 2130837636;
			
			public const int common_signin_btn_text_normal_light = 2130837637;
			
			public const int common_signin_btn_text_pressed_dark = 2130837638;
			
			public const int common_signin_btn_text_pressed_light = 2130837639;
			
			public const int directions = 2130837665;
			
			public const int ic_action_add = 2130837640;
			
			public const int ic_action_contact = 2130837666;
			
			public const int ic_action_delete = 2130837641;
			
			public const int ic_action_done = 2130837642;
			
			public const int ic_action_edit = 2130837643;
			
			public const int ic_action_favourite = 2130837667;
			
			public const int ic_action_locate = 2130837644;
			
			public const int ic_action_location = 2130837668;
			
			public const int ic_action_place = 2130837669;
			
			public const int ic_action_recent = 2130837670;
			
			public const int ic_action_remove = 2130837645;
			
			public const int ic_action_replay = 2130837646;
			
			public const int ic_action_search = 2130837647;
			
			public const int ic_action_settings = 2130837648;
			
			public const int ic_action_star = 2130837649;
			
			public const int ic_collections_list = 2130837650;
			
			public const int ic_location_map = 2130837651;
			
			public const int ic_location_place = 2130837652;
			
			public const int ic_plusone_medium_off_client = 2130837653;
			
			public const int ic_plusone_small_off_client = 2130837654;
			
			public const int ic_plusone_standard_off_client = 2130837655;
			
			public const int ic_plusone_tall_off_client = 2130837656;
			
			public const int ic_social_group = 2130837657;
			
			public const int Icon = 2130837658;
			
			public const int map = 2130837671;
			
			public const int markerDepot = 2130837659;
			
			public const int markerLocation = 2130837660;
			
			public const int spinnerBlack = 2130837661;
			
			public const int spinnerWhite = 2130837662;
			
			public const int splash = 2130837663;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			public const int LocationFragmentContainer = 2131165270;
			
			public const int MainResultTabsFragment = 2131165271;
			
			public const int PercentageText = 2131165272;
			
			public const int ProgressBar = 2131165273;
			
			public const int abs__action_bar = 2131165220;
			
			public const int abs__action_bar_container = 2131165219;
			
			public const int abs__action_bar_subtitle = 2131165205;
			
			public const int abs__action_bar_title = 2131165204;
			
			public const int abs__action_context_bar = 2131165221;
			
			public const int abs__action_menu_divider = 2131165200;
			
			public const int abs__action_menu_presenter = 2131165201;
			
			public const int abs__action_mode_bar = 2131165225;
			
			public const int abs__action_mode_bar_stub = 2131165224;
			
			public const int abs__action_mode_close_button = 2131165208;
			
			public const int abs__activity_chooser_view_content = 2131165209;
			
			public const int abs__checkbox = 2131165216;
			
			public const int abs__content = 2131165222;
			
			public const int abs__default_activity_button = 2131165212;
			
			public const int abs__expand_activities_button = 2131165210;
			
			public const int abs__home = 2131165198;
			
			public const int abs__icon = 2131165214;
			
			public const int abs__image = 2131165211;
			
			public const int abs__imageButton = 2131165206;
			
			public const int abs__list_item = 2131165213;
			
			public const int abs__progress_circular = 2131165202;
			
			public const int abs__progress_horizontal = 2131165203;
			
			public const int abs__radio = 2131165217;
			
			public const int abs__search_badge = 2131165228;
			
			public const int abs__search_bar = 2131165227;
			
			public const int abs__search_button = 2131165229;
			
			public const int abs__search_close_btn = 2131165234;
			
			public const int abs__search_edit_frame = 2131165230;
			
			public const int abs__search_go_btn = 2131165236;
			
			public const int abs__search_mag_icon = 2131165231;
			
			public const int abs__search_plate = 2131165232;
			
			public const int abs__search_src_text = 2131165233;
			
			public const int abs__search_voice_btn = 2131165237;
			
			public const int abs__shortcut = 2131165218;
			
			public const int abs__split_action_bar = 2131165223;
			
			public const int abs__submit_area = 2131165235;
			
			public const int abs__textButton = 2131165207;
			
			public const int abs__title = 2131165215;
			
			public const int abs__up = 2131165199;
			
			public const int actionBulkImport = 2131165274;
			
			public const int actionButtons = 2131165252;
			
			public const int actionCancel = 2131165254;
			
			public const int actionClearAll = 2131165275;
			
			public const int actionConfirm = 2131165253;
			
			public const int actionModeDeleting = 2131165276;
			
			public const int actionModeEditing = 2131165277;
			
			public const int actionModeFavourites = 2131165278;
			
			public const int actionSettings = 2131165279;
			
			public const int action_add = 2131165266;
			
			public const int action_address = 2131165268;
			
			public const int action_clear = 2131165267;
			
			public const int action_delete = 2131165264;
			
			public const int action_edit = 2131165263;
			
			public const int action_favourites = 2131165265;
			
			public const int action_settings = 2131165269;
			
			public const int addressContent = 2131165243;
			
			public const int addressEditText = 2131165280;
			
			public const int addressText1 = 2131165241;
			
			public const int addressText2 = 2131165244;
			
			public const int availableCredits = 2131165255;
			
			public const int buttonCalculateRoute = 2131165281;
			
			public const int buttonCancel = 2131165282;
			
			public const int buttonConfirm2 = 2131165283;
			
			public const int buttonPurchaseCredits = 2131165284;
			
			public const int calctypePanel = 2131165285;
			
			public const int calculateRoute = 2131165251;
			
			public const int createStop = 2131165286;
			
			public const int currentAddress = 2131165242;
			
			public const int currentAddressItem = 2131165287;
			
			public const int currentAddressTab = 2131165288;
			
			public const int currentLocation = 2131165245;
			
			public const int currentLocationButton = 2131165289;
			
			public const int disableHome = 2131165197;
			
			public const int edit_query = 2131165226;
			
			public const int findAddress = 2131165239;
			
			public const int findAddressTab = 2131165290;
			
			public const int fragmentContainer = 2131165248;
			
			public const int homeAsUp = 2131165194;
			
			public const int hybrid = 2131165188;
			
			public const int listCheck = 2131165246;
			
			public const int listMode = 2131165190;
			
			public const int listRadio = 2131165247;
			
			public const int location = 2131165240;
			
			public const int locationFragment = 2131165257;
			
			public const int locationTitle = 2131165291;
			
			public const int locationsCreditsLimit = 2131165292;
			
			public const int locationsCreditsPanel = 2131165293;
			
			public const int locationsCreditsView = 2131165294;
			
			public const int none = 2131165184;
			
			public const int normal = 2131165185;
			
			public const int percentageText = 2131165259;
			
			public const int progressBar = 2131165260;
			
			public const int purchaseCredits = 2131165250;
			
			public const int quickAddress = 2131165238;
			
			public const int realTabContent = 2131165295;
			
			public const int requiredCredits = 2131165256;
			
			public const int resultTabsFragment = 2131165258;
			
			public const int routeButtons = 2131165249;
			
			public const int satellite = 2131165186;
			
			public const int seekBar = 2131165296;
			
			public const int showCustom = 2131165196;
			
			public const int showHome = 2131165193;
			
			public const int showTitle = 2131165195;
			
			public const int sliderSeekbar = 2131165261;
			
			public const int tabFrameLayout = 2131165262;
			
			public const int tabMode = 2131165191;
			
			public const int terrain = 2131165187;
			
			public const int useLogo = 2131165192;
			
			public const int wrap_content = 2131165189;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Integer {
			
			public const int abs__max_action_buttons = 2131427328;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int abs__action_bar_home = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abs__action_bar_tab = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abs__action_bar_tab_bar_view = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int abs__action_bar_title_item = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int abs__action_menu_item_layout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int abs__action_menu_layout = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int abs__action_mode_bar = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int abs__action_mode_close_item = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int abs__activity_chooser_view = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abs__activity_chooser_view_list_item = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abs__list_menu_item_checkbox = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abs__list_menu_item_icon = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abs__list_menu_item_radio = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abs__popup_menu_item_layout = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abs__screen_action_bar = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abs__screen_action_bar_overlay = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abs__screen_simple = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abs__screen_simple_overlay_action_mode = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abs__search_dropdown_item_icons_2line = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abs__search_view = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abs__simple_dropdown_hint = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int ActionView = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int AddressFragment = 2130903062;
			
			// aapt resource value: 0x7f030026
			public const int AutoLocationSearchLayout = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int CheckableCheckTwoLineListItem = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int CheckableRadioTwoLineListItem = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int CheckableStarTwoLineListItem = 2130903081;
			
			// aapt resource value: 0x7f030017
			public const int CheckedSimpleListItem2 = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int ChoiceSimpleListItem2 = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int DirectionsFragment = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int EmptyFrame = 2130903066;
			
			// aapt resource value: 0x7f03002a
			public const int FindAddress = 2130903082;
			
			// aapt resource value: 0x7f03001b
			public const int ListSeparatorTextView = 2130903067;
			
			// aapt resource value: 0x7f03002b
			public const int LocationFragment = 2130903083;
			
			// aapt resource value: 0x7f03002d
			public const int Locations = 2130903085;
			
			// aapt resource value: 0x7f030031
			public const int locations = 2130903089;
			
			// aapt resource value: 0x7f03001c
			public const int LocationsFragment = 2130903068;
			
			// aapt resource value: 0x7f03002e
			public const int LocationsListHeader = 2130903086;
			
			// aapt resource value: 0x7f03002c
			public const int LocationTabs = 2130903084;
			
			// aapt resource value: 0x7f03001d
			public const int MainActivity = 2130903069;
			
			// aapt resource value: 0x7f030032
			public const int preference_new_slider = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int product_list_item = 2130903091;
			
			// aapt resource value: 0x7f03001e
			public const int ProductSimpleListItem2 = 2130903070;
			
			// aapt resource value: 0x7f03002f
			public const int ProgressDialogContent = 2130903087;
			
			// aapt resource value: 0x7f03001f
			public const int ProgressFragment = 2130903071;
			
			// aapt resource value: 0x7f030030
			public const int Results = 2130903088;
			
			// aapt resource value: 0x7f030020
			public const int ResultsActivity = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int sherlock_spinner_dropdown_item = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int sherlock_spinner_item = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int SliderPreference = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int StarredSimpleListItem2 = 2130903076;
			
			// aapt resource value: 0x7f030034
			public const int tab_results = 2130903092;
			
			// aapt resource value: 0x7f030025
			public const int TabbedFragment = 2130903077;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			public const int location_items = 2131558403;
			
			public const int Locations = 2131558402;
			
			public const int LocationsFragment = 2131558400;
			
			public const int MainActivity = 2131558401;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class String {
			
			public const int AnyLocation = 2131230809;
			
			public const int ApplicationName = 2131230760;
			
			public const int CurrentLocation = 2131230810;
			
			public const int Hello = 2131230759;
			
			public const int LocationsHeaderDepot = 2131230811;
			
			public const int LocationsHeaderLocations = 2131230812;
			
			public const int abs__action_bar_home_description = 2131230746;
			
			public const int abs__action_bar_up_description = 2131230747;
			
			public const int abs__action_menu_overflow_description = 2131230748;
			
			public const int abs__action_mode_done = 2131230749;
			
			public const int abs__activity_chooser_view_see_all = 2131230750;
			
			public const int abs__activitychooserview_choose_application = 2131230751;
			
			public const int abs__searchview_description_clear = 2131230756;
			
			public const int abs__searchview_description_query = 2131230755;
			
			public const int abs__searchview_description_search = 2131230754;
			
			public const int abs__searchview_description_submit = 2131230757;
			
			public const int abs__searchview_description_voice = 2131230758;
			
			public const int abs__shareactionprovider_share_with = 2131230752;
			
			public const int abs__shareactionprovider_share_with_application = 2131230753;
			
			public const int action_add = 2131230786;
			
			public const int action_address = 2131230783;
			
			public const int action_cancel = 2131230782;
			
			public const int action_clear = 2131230789;
			
			public const int action_delete = 2131230788;
			
			public const int action_edit = 2131230787;
			
			public const int action_favourites = 2131230785;
			
			public const int action_settings = 2131230784;
			
			public const int addLocation = 2131230778;
			
			public const int addressText1 = 2131230768;
			
			public const int addressText2 = 2131230769;
			
			public const int apikey = 2131230813;
			
			public const int auth_client_needs_enabling_title = 2131230740;
			
			public const int auth_client_needs_installation_title = 2131230741;
			
			public const int auth_client_needs_update_title = 2131230742;
			
			public const int auth_client_play_services_err_notification_msg = 2131230743;
			
			public const int auth_client_requested_by_msg = 2131230744;
			
			public const int auth_client_using_bad_version_title = 2131230739;
			
			public const int availableCredits = 2131230772;
			
			public const int badRequest = 2131230814;
			
			public const int buyMoreCredits = 2131230767;
			
			public const int calcTooComplex = 2131230806;
			
			public const int calcZeroResults = 2131230805;
			
			public const int calculateRoute = 2131230766;
			
			public const int calculatingOptimal = 2131230774;
			
			public const int calculationError = 2131230804;
			
			public const int clearLocations = 2131230802;
			
			public const int common_google_play_services_enable_button = 2131230726;
			
			public const int common_google_play_services_enable_text = 2131230725;
			
			public const int common_google_play_services_enable_title = 2131230724;
			
			public const int common_google_play_services_install_button = 2131230723;
			
			public const int common_google_play_services_install_text_phone = 2131230721;
			
			public const int common_google_play_services_install_text_tablet = 2131230722;
			
			public const int common_google_play_services_install_title = 2131230720;
			
			public const int common_google_play_services_invalid_account_text = 2131230732;
			
			public const int common_google_play_services_invalid_account_title = 2131230731;
			
			public const int common_google_play_services_network_error_text = 2131230730;
			
			public const int common_google_play_services_network_error_title = 2131230729;
			
			public const int common_google_play_services_unknown_issue = 2131230733;
			
			public const int common_google_play_services_unsupported_text = 2131230735;
			
			public const int common_google_play_services_unsupported_title = 2131230734;
			
			public const int common_google_play_services_update_button = 2131230736;
			
			public const int common_google_play_services_update_text = 2131230728;
			
			public const int common_google_play_services_update_title = 2131230727;
			
			public const int common_signin_button_text = 2131230737;
			
			public const int common_signin_button_text_long = 2131230738;
			
			public const int confirmClearRoute = 2131230790;
			
			public const int confirmClearRouteSummary = 2131230791;
			
			public const int confirmDelete = 2131230815;
			
			public const int confirmFavourite = 2131230816;
			
			public const int confirmation = 2131230798;
			
			public const int connectionError = 2131230799;
			
			public const int currentLocation = 2131230770;
			
			public const int current_location = 2131230817;
			
			public const int depot = 2131230762;
			
			public const int depotCapital = 2131230779;
			
			public const int depotHint = 2131230761;
			
			public const int emptyLocation = 2131230777;
			
			public const int gettingCurrentLocation = 2131230771;
			
			public const int library_name = 2131230745;
			
			public const int locationHint = 2131230764;
			
			public const int locations = 2131230763;
			
			public const int lostCalcConnection = 2131230801;
			
			public const int makeDirty = 2131230803;
			
			public const int mapZoomLevel = 2131230792;
			
			public const int mapZoomLevelSummary = 2131230793;
			
			public const int noInternetCalculating = 2131230818;
			
			public const int noInternetRetry = 2131230819;
			
			public const int noInternetTitle = 2131230820;
			
			public const int noPossibleRoutes = 2131230821;
			
			public const int noPossibleRoutesTitle = 2131230822;
			
			public const int noServerConnection = 2131230800;
			
			public const int numFavourites = 2131230796;
			
			public const int numFavouritesSummary = 2131230797;
			
			public const int numRecents = 2131230794;
			
			public const int numRecentsSummary = 2131230795;
			
			public const int otherErrorFormat = 2131230807;
			
			public const int placesApiKey = 2131230808;
			
			public const int purchaseCredits = 2131230781;
			
			public const int purchase_location_packs = 2131230823;
			
			public const int question_remove_all_from_route = 2131230824;
			
			public const int quickAddressHint = 2131230776;
			
			public const int reorderingLocations = 2131230775;
			
			public const int requiredCredits = 2131230773;
			
			public const int result_ensure_recalculated = 2131230825;
			
			public const int routeTooComplex = 2131230826;
			
			public const int tapForSatNav = 2131230780;
			
			public const int viewRoute = 2131230765;
			
			public const int waitRecalculateRoute = 2131230827;
			
			public const int warning = 2131230828;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			public const int Sherlock___TextAppearance_Small = 2131492934;
			
			public const int Sherlock___Theme = 2131492945;
			
			public const int Sherlock___Theme_DarkActionBar = 2131492947;
			
			public const int Sherlock___Theme_Light = 2131492946;
			
			public const int Sherlock___Widget_ActionBar = 2131492865;
			
			public const int Sherlock___Widget_ActionMode = 2131492886;
			
			public const int Sherlock___Widget_ActivityChooserView = 2131492894;
			
			public const int Sherlock___Widget_Holo_DropDownItem = 2131492905;
			
			public const int Sherlock___Widget_Holo_ListView = 2131492902;
			
			public const int Sherlock___Widget_Holo_Spinner = 2131492899;
			
			public const int Sherlock___Widget_SearchAutoCompleteTextView = 2131492915;
			
			public const int TextAppearance_Sherlock = 2131492938;
			
			public const int TextAppearance_Sherlock_Light_SearchResult = 2131492942;
			
			public const int TextAppearance_Sherlock_Light_SearchResult_Subtitle = 2131492944;
			
			public const int TextAppearance_Sherlock_Light_SearchResult_Title = 2131492943;
			
			public const int TextAppearance_Sherlock_Light_Small = 2131492936;
			
			public const int TextAppearance_Sherlock_Light_Widget_PopupMenu_Large = 2131492929;
			
			public const int TextAppearance_Sherlock_Light_Widget_PopupMenu_Small = 2131492931;
			
			public const int TextAppearance_Sherlock_SearchResult = 2131492939;
			
			public const int TextAppearance_Sherlock_SearchResult_Subtitle = 2131492941;
			
			public const int TextAppearance_Sherlock_SearchResult_Title = 2131492940;
			
			public const int TextAppearance_Sherlock_Small = 2131492935;
			
			public const int TextAppearance_Sherlock_Widget_ActionBar_Menu = 2131492918;
			
			public const int TextAppearance_Sherlock_Widget_ActionBar_Subtitle = 2131492921;
			
			public const int TextAppearance_Sherlock_Widget_ActionBar_Subtitle_Inverse = 2131492922;
			
			public const int TextAppearance_Sherlock_Widget_ActionBar_Title = 2131492919;
			
			public const int TextAppearance_Sherlock_Widget_ActionBar_Title_Inverse = 2131492920;
			
			public const int TextAppearance_Sherlock_Widget_ActionMode_Subtitle = 2131492925;
			
			public const int TextAppearance_Sherlock_Widget_ActionMode_Subtitle_Inverse = 2131492926;
			
			public const int TextAppearance_Sherlock_Widget_ActionMode_Title = 2131492923;
			
			public const int TextAppearance_Sherlock_Widget_ActionMode_Title_Inverse = 2131492924;
			
			public const int TextAppearance_Sherlock_Widget_DropDownHint = 2131492937;
			
			public const int TextAppearance_Sherlock_Widget_DropDownItem = 2131492933;
			
			public const int TextAppearance_Sherlock_Widget_PopupMenu = 2131492927;
			
			public const int TextAppearance_Sherlock_Widget_PopupMenu_Large = 2131492928;
			
			public const int TextAppearance_Sherlock_Widget_PopupMenu_Small = 2131492930;
			
			public const int TextAppearance_Sherlock_Widget_TextView_SpinnerItem = 2131492932;
			
			public const int Theme_Sherlock = 2131492948;
			
			public const int Theme_Sherlock_Light = 2131492949;
			
			public const int Theme_Sherlock_Light_DarkActionBar = 2131492950;
			
			public const int Theme_Sherlock_Light_NoActionBar = 2131492952;
			
			public const int Theme_Sherlock_NoActionBar = 2131492951;
			
			public const int Theme_Splash = 2131492953;
			
			public const int Widget = 2131492864;
			
			public const int Widget_Sherlock_ActionBar = 2131492866;
			
			public const int Widget_Sherlock_ActionBar_Solid = 2131492867;
			
			public const int Widget_Sherlock_ActionBar_TabBar = 2131492874;
			
			public const int Widget_Sherlock_ActionBar_TabText = 2131492877;
			
			public const int Widget_Sherlock_ActionBar_TabView = 2131492871;
			
			public const int Widget_Sherlock_ActionButton = 2131492880;
			
			public const int Widget_Sherlock_ActionButton_CloseMode = 2131492882;
			
			public const int Widget_Sherlock_ActionButton_Overflow = 2131492884;
			
			public const int Widget_Sherlock_ActionMode = 2131492887;
			
			public const int Widget_Sherlock_ActivityChooserView = 2131492895;
			
			public const int Widget_Sherlock_Button_Small = 2131492897;
			
			public const int Widget_Sherlock_DropDownItem_Spinner = 2131492906;
			
			public const int Widget_Sherlock_Light_ActionBar = 2131492868;
			
			public const int Widget_Sherlock_Light_ActionBar_Solid = 2131492869;
			
			public const int Widget_Sherlock_Light_ActionBar_Solid_Inverse = 2131492870;
			
			public const int Widget_Sherlock_Light_ActionBar_TabBar = 2131492875;
			
			public const int Widget_Sherlock_Light_ActionBar_TabBar_Inverse = 2131492876;
			
			public const int Widget_Sherlock_Light_ActionBar_TabText = 2131492878;
			
			public const int Widget_Sherlock_Light_ActionBar_TabText_Inverse = 2131492879;
			
			public const int Widget_Sherlock_Light_ActionBar_TabView = 2131492872;
			
			public const int Widget_Sherlock_Light_ActionBar_TabView_Inverse = 2131492873;
			
			public const int Widget_Sherlock_Light_ActionButton = 2131492881;
			
			public const int Widget_Sherlock_Light_ActionButton_CloseMode = 2131492883;
			
			public const int Widget_Sherlock_Light_ActionButton_Overflow = 2131492885;
			
			public const int Widget_Sherlock_Light_ActionMode = 2131492888;
			
			public const int Widget_Sherlock_Light_ActionMode_Inverse = 2131492889;
			
			public const int Widget_Sherlock_Light_ActivityChooserView = 2131492896;
			
			public const int Widget_Sherlock_Light_Button_Small = 2131492898;
			
			public const int Widget_Sherlock_Light_DropDownItem_Spinner = 2131492907;
			
			public const int Widget_Sherlock_Light_ListPopupWindow = 2131492891;
			
			public const int Widget_Sherlock_Light_ListView_DropDown = 2131492904;
			
			public const int Widget_Sherlock_Light_PopupMenu = 2131492893;
			
			public const int Widget_Sherlock_Light_PopupWindow_ActionMode = 2131492909;
			
			public const int Widget_Sherlock_Light_ProgressBar = 2131492911;
			
			public const int Widget_Sherlock_Light_ProgressBar_Horizontal = 2131492913;
			
			public const int Widget_Sherlock_Light_SearchAutoCompleteTextView = 2131492917;
			
			public const int Widget_Sherlock_Light_Spinner_DropDown_ActionBar = 2131492901;
			
			public const int Widget_Sherlock_ListPopupWindow = 2131492890;
			
			public const int Widget_Sherlock_ListView_DropDown = 2131492903;
			
			public const int Widget_Sherlock_PopupMenu = 2131492892;
			
			public const int Widget_Sherlock_PopupWindow_ActionMode = 2131492908;
			
			public const int Widget_Sherlock_ProgressBar = 2131492910;
			
			public const int Widget_Sherlock_ProgressBar_Horizontal = 2131492912;
			
			public const int Widget_Sherlock_SearchAutoCompleteTextView = 2131492916;
			
			public const int Widget_Sherlock_Spinner_DropDown_ActionBar = 2131492900;
			
			public const int Widget_Sherlock_TextView_SpinnerItem = 2131492914;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public class Xml {
			
			public const int preferences = 2131034112;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
		
		public class Styleable {
			
			public static int[] MapAttrs = new int[] {
					2130771968,
					2130771969,
					2130771970,
					2130771971,
					2130771972,
					2130771973,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979,
					2130771980,
					2130771981};
			
			// aapt resource value: 1
			public const int MapAttrs_cameraBearing = 1;
			
			// aapt resource value: 2
			public const int MapAttrs_cameraTargetLat = 2;
			
			// aapt resource value: 3
			public const int MapAttrs_cameraTargetLng = 3;
			
			// aapt resource value: 4
			public const int MapAttrs_cameraTilt = 4;
			
			// aapt resource value: 5
			public const int MapAttrs_cameraZoom = 5;
			
			// aapt resource value: 0
			public const int MapAttrs_mapType = 0;
			
			// aapt resource value: 6
			public const int MapAttrs_uiCompass = 6;
			
			// aapt resource value: 7
			public const int MapAttrs_uiRotateGestures = 7;
			
			// aapt resource value: 8
			public const int MapAttrs_uiScrollGestures = 8;
			
			// aapt resource value: 9
			public const int MapAttrs_uiTiltGestures = 9;
			
			// aapt resource value: 10
			public const int MapAttrs_uiZoomControls = 10;
			
			// aapt resource value: 11
			public const int MapAttrs_uiZoomGestures = 11;
			
			// aapt resource value: 12
			public const int MapAttrs_useViewLifecycle = 12;
			
			// aapt resource value: 13
			public const int MapAttrs_zOrderOnTop = 13;
			
			public static int[] SherlockActionBar = new int[] {
					2130771982,
					2130771983,
					2130771984,
					2130771985,
					2130771986,
					2130771987,
					2130772055,
					2130772056,
					2130772057,
					2130772058,
					2130772059,
					2130772060,
					2130772061,
					2130772062,
					2130772063,
					2130772064,
					2130772065,
					2130772066,
					2130772067};
			
			// aapt resource value: 2
			public const int SherlockActionBar_background = 2;
			
			// aapt resource value: 3
			public const int SherlockActionBar_backgroundSplit = 3;
			
			// aapt resource value: 12
			public const int SherlockActionBar_backgroundStacked = 12;
			
			// aapt resource value: 13
			public const int SherlockActionBar_customNavigationLayout = 13;
			
			// aapt resource value: 7
			public const int SherlockActionBar_displayOptions = 7;
			
			// aapt resource value: 5
			public const int SherlockActionBar_divider = 5;
			
			// aapt resource value: 4
			public const int SherlockActionBar_height = 4;
			
			// aapt resource value: 14
			public const int SherlockActionBar_homeLayout = 14;
			
			// aapt resource value: 10
			public const int SherlockActionBar_icon = 10;
			
			// aapt resource value: 16
			public const int SherlockActionBar_indeterminateProgressStyle = 16;
			
			// aapt resource value: 18
			public const int SherlockActionBar_itemPadding = 18;
			
			// aapt resource value: 11
			public const int SherlockActionBar_logo = 11;
			
			// aapt resource value: 6
			public const int SherlockActionBar_navigationMode = 6;
			
			// aapt resource value: 17
			public const int SherlockActionBar_progressBarPadding = 17;
			
			// aapt resource value: 15
			public const int SherlockActionBar_progressBarStyle = 15;
			
			// aapt resource value: 9
			public const int SherlockActionBar_subtitle = 9;
			
			// aapt resource value: 1
			public const int SherlockActionBar_subtitleTextStyle = 1;
			
			// aapt resource value: 8
			public const int SherlockActionBar_title = 8;
			
			// aapt resource value: 0
			public const int SherlockActionBar_titleTextStyle = 0;
			
			public static int[] SherlockActionMenuItemView = new int[] {
					16843071};
			
			// aapt resource value: 0
			public const int SherlockActionMenuItemView_android_minWidth = 0;
			
			public static int[] SherlockActionMode = new int[] {
					2130771982,
					2130771983,
					2130771984,
					2130771985,
					2130771986};
			
			// aapt resource value: 2
			public const int SherlockActionMode_background = 2;
			
			// aapt resource value: 3
			public const int SherlockActionMode_backgroundSplit = 3;
			
			// aapt resource value: 4
			public const int SherlockActionMode_height = 4;
			
			// aapt resource value: 1
			public const int SherlockActionMode_subtitleTextStyle = 1;
			
			// aapt resource value: 0
			public const int SherlockActionMode_titleTextStyle = 0;
			
			public static int[] SherlockActivityChooserView = new int[] {
					16842964,
					2130772076,
					2130772077};
			
			// aapt resource value: 0
			public const int SherlockActivityChooserView_android_background = 0;
			
			// aapt resource value: 2
			public const int SherlockActivityChooserView_expandActivityOverflowButtonDrawable = 2;
			
			// aapt resource value: 1
			public const int SherlockActivityChooserView_initialActivityCount = 1;
			
			public static int[] SherlockMenuGroup = new int[] {
					16842766,
					16842960,
					16843156,
					16843230,
					16843231,
					16843232};
			
			// aapt resource value: 5
			public const int SherlockMenuGroup_android_checkableBehavior = 5;
			
			// aapt resource value: 0
			public const int SherlockMenuGroup_android_enabled = 0;
			
			// aapt resource value: 1
			public const int SherlockMenuGroup_android_id = 1;
			
			// aapt resource value: 3
			public const int SherlockMenuGroup_android_menuCategory = 3;
			
			// aapt resource value: 4
			public const int SherlockMenuGroup_android_orderInCategory = 4;
			
			// aapt resource value: 2
			public const int SherlockMenuGroup_android_visible = 2;
			
			public static int[] SherlockMenuItem = new int[] {
					16842754,
					16842766,
					16842960,
					16843014,
					16843156,
					16843230,
					16843231,
					16843233,
					16843234,
					16843235,
					16843236,
					16843237,
					16843375,
					16843481,
					16843515,
					16843516,
					16843657};
			
			// aapt resource value: 14
			public const int SherlockMenuItem_android_actionLayout = 14;
			
			// aapt resource value: 16
			public const int SherlockMenuItem_android_actionProviderClass = 16;
			
			// aapt resource value: 15
			public const int SherlockMenuItem_android_actionViewClass = 15;
			
			// aapt resource value: 9
			public const int SherlockMenuItem_android_alphabeticShortcut = 9;
			
			// aapt resource value: 11
			public const int SherlockMenuItem_android_checkable = 11;
			
			// aapt resource value: 3
			public const int SherlockMenuItem_android_checked = 3;
			
			// aapt resource value: 1
			public const int SherlockMenuItem_android_enabled = 1;
			
			// aapt resource value: 0
			public const int SherlockMenuItem_android_icon = 0;
			
			// aapt resource value: 2
			public const int SherlockMenuItem_android_id = 2;
			
			// aapt resource value: 5
			public const int SherlockMenuItem_android_menuCategory = 5;
			
			// aapt resource value: 10
			public const int SherlockMenuItem_android_numericShortcut = 10;
			
			// aapt resource value: 12
			public const int SherlockMenuItem_android_onClick = 12;
			
			// aapt resource value: 6
			public const int SherlockMenuItem_android_orderInCategory = 6;
			
			// aapt resource value: 13
			public const int SherlockMenuItem_android_showAsAction = 13;
			
			// aapt resource value: 7
			public const int SherlockMenuItem_android_title = 7;
			
			// aapt resource value: 8
			public const int SherlockMenuItem_android_titleCondensed = 8;
			
			// aapt resource value: 4
			public const int SherlockMenuItem_android_visible = 4;
			
			public static int[] SherlockMenuView = new int[] {
					2130772068,
					2130772069,
					2130772070,
					2130772071,
					2130772072,
					2130772073,
					2130772074,
					2130772075};
			
			// aapt resource value: 3
			public const int SherlockMenuView_headerBackground = 3;
			
			// aapt resource value: 1
			public const int SherlockMenuView_horizontalDivider = 1;
			
			// aapt resource value: 4
			public const int SherlockMenuView_itemBackground = 4;
			
			// aapt resource value: 6
			public const int SherlockMenuView_itemIconDisabledAlpha = 6;
			
			// aapt resource value: 0
			public const int SherlockMenuView_itemTextAppearance = 0;
			
			// aapt resource value: 7
			public const int SherlockMenuView_preserveIconSpacing = 7;
			
			// aapt resource value: 2
			public const int SherlockMenuView_verticalDivider = 2;
			
			// aapt resource value: 5
			public const int SherlockMenuView_windowAnimationStyle = 5;
			
			public static int[] SherlockSearchView = new int[] {
					16843039,
					16843296,
					16843364,
					2130772078,
					2130772079};
			
			// aapt resource value: 2
			public const int SherlockSearchView_android_imeOptions = 2;
			
			// aapt resource value: 1
			public const int SherlockSearchView_android_inputType = 1;
			
			// aapt resource value: 0
			public const int SherlockSearchView_android_maxWidth = 0;
			
			// aapt resource value: 3
			public const int SherlockSearchView_iconifiedByDefault = 3;
			
			// aapt resource value: 4
			public const int SherlockSearchView_queryHint = 4;
			
			public static int[] SherlockSpinner = new int[] {
					16842927,
					16843125,
					16843126,
					16843131,
					16843362,
					16843436,
					16843437,
					16843759};
			
			// aapt resource value: 5
			public const int SherlockSpinner_android_dropDownHorizontalOffset = 5;
			
			// aapt resource value: 1
			public const int SherlockSpinner_android_dropDownSelector = 1;
			
			// aapt resource value: 6
			public const int SherlockSpinner_android_dropDownVerticalOffset = 6;
			
			// aapt resource value: 4
			public const int SherlockSpinner_android_dropDownWidth = 4;
			
			// aapt resource value: 0
			public const int SherlockSpinner_android_gravity = 0;
			
			// aapt resource value: 2
			public const int SherlockSpinner_android_popupBackground = 2;
			
			// aapt resource value: 7
			public const int SherlockSpinner_android_popupPromptView = 7;
			
			// aapt resource value: 3
			public const int SherlockSpinner_android_prompt = 3;
			
			public static int[] SherlockTheme = new int[] {
					2130771988,
					2130771989,
					2130771990,
					2130771991,
					2130771992,
					2130771993,
					2130771994,
					2130771995,
					2130771996,
					2130771997,
					2130771998,
					2130771999,
					2130772000,
					2130772001,
					2130772002,
					2130772003,
					2130772004,
					2130772005,
					2130772006,
					2130772007,
					2130772008,
					2130772009,
					2130772010,
					2130772011,
					2130772012,
					2130772013,
					2130772014,
					2130772015,
					2130772016,
					2130772017,
					2130772018,
					2130772019,
					2130772020,
					2130772021,
					2130772022,
					2130772023,
					2130772024,
					2130772025,
					2130772026,
					2130772027,
					2130772028,
					2130772029,
					2130772030,
					2130772031,
					2130772032,
					2130772033,
					2130772034,
					2130772035,
					2130772036,
					2130772037,
					2130772038,
					2130772039,
					2130772040,
					2130772041,
					2130772042,
					2130772043,
					2130772044,
					2130772045,
					2130772046,
					2130772047,
					2130772048,
					2130772049,
					2130772050,
					2130772051,
					2130772052,
					2130772053,
					2130772054};
			
			// aapt resource value: 8
			public const int SherlockTheme_actionBarDivider = 8;
			
			// aapt resource value: 9
			public const int SherlockTheme_actionBarItemBackground = 9;
			
			// aapt resource value: 7
			public const int SherlockTheme_actionBarSize = 7;
			
			// aapt resource value: 5
			public const int SherlockTheme_actionBarSplitStyle = 5;
			
			// aapt resource value: 4
			public const int SherlockTheme_actionBarStyle = 4;
			
			// aapt resource value: 1
			public const int SherlockTheme_actionBarTabBarStyle = 1;
			
			// aapt resource value: 0
			public const int SherlockTheme_actionBarTabStyle = 0;
			
			// aapt resource value: 2
			public const int SherlockTheme_actionBarTabTextStyle = 2;
			
			// aapt resource value: 6
			public const int SherlockTheme_actionBarWidgetTheme = 6;
			
			// aapt resource value: 52
			public const int SherlockTheme_actionButtonStyle = 52;
			
			// aapt resource value: 51
			public const int SherlockTheme_actionDropDownStyle = 51;
			
			// aapt resource value: 10
			public const int SherlockTheme_actionMenuTextAppearance = 10;
			
			// aapt resource value: 11
			public const int SherlockTheme_actionMenuTextColor = 11;
			
			// aapt resource value: 14
			public const int SherlockTheme_actionModeBackground = 14;
			
			// aapt resource value: 13
			public const int SherlockTheme_actionModeCloseButtonStyle = 13;
			
			// aapt resource value: 16
			public const int SherlockTheme_actionModeCloseDrawable = 16;
			
			// aapt resource value: 18
			public const int SherlockTheme_actionModePopupWindowStyle = 18;
			
			// aapt resource value: 17
			public const int SherlockTheme_actionModeShareDrawable = 17;
			
			// aapt resource value: 15
			public const int SherlockTheme_actionModeSplitBackground = 15;
			
			// aapt resource value: 12
			public const int SherlockTheme_actionModeStyle = 12;
			
			// aapt resource value: 3
			public const int SherlockTheme_actionOverflowButtonStyle = 3;
			
			// aapt resource value: 57
			public const int SherlockTheme_actionSpinnerItemStyle = 57;
			
			// aapt resource value: 65
			public const int SherlockTheme_activatedBackgroundIndicator = 65;
			
			// aapt resource value: 64
			public const int SherlockTheme_activityChooserViewStyle = 64;
			
			// aapt resource value: 19
			public const int SherlockTheme_buttonStyleSmall = 19;
			
			// aapt resource value: 50
			public const int SherlockTheme_dividerVertical = 50;
			
			// aapt resource value: 66
			public const int SherlockTheme_dropDownHintAppearance = 66;
			
			// aapt resource value: 54
			public const int SherlockTheme_dropDownListViewStyle = 54;
			
			// aapt resource value: 56
			public const int SherlockTheme_dropdownListPreferredItemHeight = 56;
			
			// aapt resource value: 53
			public const int SherlockTheme_homeAsUpIndicator = 53;
			
			// aapt resource value: 63
			public const int SherlockTheme_listPopupWindowStyle = 63;
			
			// aapt resource value: 44
			public const int SherlockTheme_listPreferredItemHeightSmall = 44;
			
			// aapt resource value: 45
			public const int SherlockTheme_listPreferredItemPaddingLeft = 45;
			
			// aapt resource value: 46
			public const int SherlockTheme_listPreferredItemPaddingRight = 46;
			
			// aapt resource value: 55
			public const int SherlockTheme_popupMenuStyle = 55;
			
			// aapt resource value: 30
			public const int SherlockTheme_searchAutoCompleteTextView = 30;
			
			// aapt resource value: 31
			public const int SherlockTheme_searchDropdownBackground = 31;
			
			// aapt resource value: 41
			public const int SherlockTheme_searchResultListItemHeight = 41;
			
			// aapt resource value: 32
			public const int SherlockTheme_searchViewCloseIcon = 32;
			
			// aapt resource value: 36
			public const int SherlockTheme_searchViewEditQuery = 36;
			
			// aapt resource value: 37
			public const int SherlockTheme_searchViewEditQueryBackground = 37;
			
			// aapt resource value: 33
			public const int SherlockTheme_searchViewGoIcon = 33;
			
			// aapt resource value: 34
			public const int SherlockTheme_searchViewSearchIcon = 34;
			
			// aapt resource value: 38
			public const int SherlockTheme_searchViewTextField = 38;
			
			// aapt resource value: 39
			public const int SherlockTheme_searchViewTextFieldRight = 39;
			
			// aapt resource value: 35
			public const int SherlockTheme_searchViewVoiceIcon = 35;
			
			// aapt resource value: 20
			public const int SherlockTheme_selectableItemBackground = 20;
			
			// aapt resource value: 29
			public const int SherlockTheme_spinnerDropDownItemStyle = 29;
			
			// aapt resource value: 28
			public const int SherlockTheme_spinnerItemStyle = 28;
			
			// aapt resource value: 22
			public const int SherlockTheme_textAppearanceLargePopupMenu = 22;
			
			// aapt resource value: 47
			public const int SherlockTheme_textAppearanceListItemSmall = 47;
			
			// aapt resource value: 43
			public const int SherlockTheme_textAppearanceSearchResultSubtitle = 43;
			
			// aapt resource value: 42
			public const int SherlockTheme_textAppearanceSearchResultTitle = 42;
			
			// aapt resource value: 24
			public const int SherlockTheme_textAppearanceSmall = 24;
			
			// aapt resource value: 23
			public const int SherlockTheme_textAppearanceSmallPopupMenu = 23;
			
			// aapt resource value: 25
			public const int SherlockTheme_textColorPrimary = 25;
			
			// aapt resource value: 26
			public const int SherlockTheme_textColorPrimaryDisableOnly = 26;
			
			// aapt resource value: 27
			public const int SherlockTheme_textColorPrimaryInverse = 27;
			
			// aapt resource value: 40
			public const int SherlockTheme_textColorSearchUrl = 40;
			
			// aapt resource value: 59
			public const int SherlockTheme_windowActionBar = 59;
			
			// aapt resource value: 60
			public const int SherlockTheme_windowActionBarOverlay = 60;
			
			// aapt resource value: 61
			public const int SherlockTheme_windowActionModeOverlay = 61;
			
			// aapt resource value: 21
			public const int SherlockTheme_windowContentOverlay = 21;
			
			// aapt resource value: 48
			public const int SherlockTheme_windowMinWidthMajor = 48;
			
			// aapt resource value: 49
			public const int SherlockTheme_windowMinWidthMinor = 49;
			
			// aapt resource value: 58
			public const int SherlockTheme_windowNoTitle = 58;
			
			// aapt resource value: 62
			public const int SherlockTheme_windowSplitActionBar = 62;
			
			public static int[] SherlockView = new int[] {
					16842970};
			
			// aapt resource value: 0
			public const int SherlockView_android_focusable = 0;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
