#pragma warning disable 1591

namespace SmartSCAN
{
	public partial class Resource
	{
		public partial class Id
		{
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public class Integer
		{
			
			public const int abc_config_activityDefaultDur = 2131296256;
			
			public const int abc_config_activityShortDur = 2131296257;
			
			public const int app_bar_elevation_anim_duration = 2131296258;
			
			public const int bottom_sheet_slide_duration = 2131296259;
			
			public const int cancel_button_image_alpha = 2131296260;
			
			public const int config_tooltipAnimTime = 2131296261;
			
			public const int design_snackbar_text_max_lines = 2131296262;
			
			public const int design_tab_indicator_anim_duration_ms = 2131296263;
			
			public const int hide_password_duration = 2131296264;
			
			public const int mtrl_btn_anim_delay_ms = 2131296265;
			
			public const int mtrl_btn_anim_duration_ms = 2131296266;
			
			public const int mtrl_chip_anim_duration = 2131296267;
			
			public const int mtrl_tab_indicator_anim_duration_ms = 2131296268;
			
			public const int show_password_duration = 2131296269;
			
			public const int slide_animation_duration = 2131296270;
			
			public const int status_bar_notification_info_maxnum = 2131296271;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public class Interpolator
		{
			
			public const int mtrl_fast_out_linear_in = 2131361792;
			
			public const int mtrl_fast_out_slow_in = 2131361793;
			
			public const int mtrl_linear = 2131361794;
			
			public const int mtrl_linear_out_slow_in = 2131361795;
			
			static Interpolator()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Interpolator()
			{
			}
		}
		
		public class Layout
		{
			
			public const int abc_action_bar_title_item = 2131427328;
			
			public const int abc_action_bar_up_container = 2131427329;
			
			public const int abc_action_menu_item_layout = 2131427330;
			
			public const int abc_action_menu_layout = 2131427331;
			
			public const int abc_action_mode_bar = 2131427332;
			
			public const int abc_action_mode_close_item_material = 2131427333;
			
			public const int abc_activity_chooser_view = 2131427334;
			
			public const int abc_activity_chooser_view_list_item = 2131427335;
			
			public const int abc_alert_dialog_button_bar_material = 2131427336;
			
			public const int abc_alert_dialog_material = 2131427337;
			
			public const int abc_alert_dialog_title_material = 2131427338;
			
			public const int abc_cascading_menu_item_layout = 2131427339;
			
			public const int abc_dialog_title_material = 2131427340;
			
			public const int abc_expanded_menu_layout = 2131427341;
			
			public const int abc_list_menu_item_checkbox = 2131427342;
			
			public const int abc_list_menu_item_icon = 2131427343;
			
			public const int abc_list_menu_item_layout = 2131427344;
			
			public const int abc_list_menu_item_radio = 2131427345;
			
			public const int abc_popup_menu_header_item_layout = 2131427346;
			
			public const int abc_popup_menu_item_layout = 2131427347;
			
			public const int abc_screen_content_include = 2131427348;
			
			public const int abc_screen_simple = 2131427349;
			
			public const int abc_screen_simple_overlay_action_mode = 2131427350;
			
			public const int abc_screen_toolbar = 2131427351;
			
			public const int abc_search_dropdown_item_icons_2line = 2131427352;
			
			public const int abc_search_view = 2131427353;
			
			public const int abc_select_dialog_material = 2131427354;
			
			public const int abc_tooltip = 2131427355;
			
			public const int AboutLayout = 2131427356;
			
			public const int ApplyLicensePlatesLayout = 2131427357;
			
			public const int ApplyLicensePlatesToDetailLinesLayout = 2131427358;
			
			public const int BarcodeEntry = 2131427359;
			
			public const int BarcodeEntryClearBtn = 2131427360;
			
			public const int ConnoteSearchLayout = 2131427361;
			
			public const int design_bottom_navigation_item = 2131427362;
			
			public const int design_bottom_sheet_dialog = 2131427363;
			
			public const int design_layout_snackbar = 2131427364;
			
			public const int design_layout_snackbar_include = 2131427365;
			
			public const int design_layout_tab_icon = 2131427366;
			
			public const int design_layout_tab_text = 2131427367;
			
			public const int design_menu_item_action_area = 2131427368;
			
			public const int design_navigation_item = 2131427369;
			
			public const int design_navigation_item_header = 2131427370;
			
			public const int design_navigation_item_separator = 2131427371;
			
			public const int design_navigation_item_subheader = 2131427372;
			
			public const int design_navigation_menu = 2131427373;
			
			public const int design_navigation_menu_item = 2131427374;
			
			public const int design_text_input_password_icon = 2131427375;
			
			public const int DetailLineRowLayout = 2131427376;
			
			public const int DocketSearchLayout = 2131427377;
			
			public const int DocketSearchRowLayout = 2131427378;
			
			public const int DocketServiceChargeLayout = 2131427379;
			
			public const int DocketServicesRow = 2131427380;
			
			public const int DockTakeLayout = 2131427381;
			
			public const int DownloadingUpdateLayout = 2131427382;
			
			public const int EmployeeLoginLayout = 2131427383;
			
			public const int ExpandableScannedConsignmentRow = 2131427384;
			
			public const int ExpandableScannedItemRow = 2131427385;
			
			public const int FreightMenuLayout = 2131427386;
			
			public const int FullScreenMenuLayout = 2131427387;
			
			public const int GroupPickJobRowLayout = 2131427388;
			
			public const int GroupPickListLayout = 2131427389;
			
			public const int GS1128BarcodeRowLayout = 2131427390;
			
			public const int GS1128ScanLayout = 2131427391;
			
			public const int headerdrawerlayout = 2131427392;
			
			public const int homeFragmentLayout = 2131427393;
			
			public const int homeLayout = 2131427394;
			
			public const int homeMenuLayout = 2131427395;
			
			public const int InstructionsLayout = 2131427396;
			
			public const int InwardsSerialCaptureLayout = 2131427397;
			
			public const int JobDetailChildRow = 2131427398;
			
			public const int JobDetailParentRow = 2131427399;
			
			public const int JobTabsLayout = 2131427400;
			
			public const int LabelScanLayout = 2131427401;
			
			public const int LicensePlateLayout = 2131427402;
			
			public const int LicensePlateRowLayout = 2131427403;
			
			public const int LicensePlatesToDetailLineLayout = 2131427404;
			
			public const int LocalArrivedLayout = 2131427405;
			
			public const int LockLocationOptionsLayout = 2131427406;
			
			public const int MainMenuLayout = 2131427407;
			
			public const int ManifestListLayout = 2131427408;
			
			public const int ManifestScanItemLayout = 2131427409;
			
			public const int ManifestScanLayout = 2131427410;
			
			public const int ManifestSearchRowLayout = 2131427411;
			
			public const int MenuButtonRow = 2131427412;
			
			public const int MenuHeaderRow = 2131427413;
			
			public const int MissingItemsLayout = 2131427414;
			
			public const int mtrl_layout_snackbar = 2131427415;
			
			public const int mtrl_layout_snackbar_include = 2131427416;
			
			public const int notification_action = 2131427417;
			
			public const int notification_action_tombstone = 2131427418;
			
			public const int notification_media_action = 2131427419;
			
			public const int notification_media_cancel_action = 2131427420;
			
			public const int notification_template_big_media = 2131427421;
			
			public const int notification_template_big_media_custom = 2131427422;
			
			public const int notification_template_big_media_narrow = 2131427423;
			
			public const int notification_template_big_media_narrow_custom = 2131427424;
			
			public const int notification_template_custom_big = 2131427425;
			
			public const int notification_template_icon_group = 2131427426;
			
			public const int notification_template_lines_media = 2131427427;
			
			public const int notification_template_media = 2131427428;
			
			public const int notification_template_media_custom = 2131427429;
			
			public const int notification_template_part_chronometer = 2131427430;
			
			public const int notification_template_part_time = 2131427431;
			
			public const int OtherMenuLayout = 2131427432;
			
			public const int OutwardsSerialCaptureLayout = 2131427433;
			
			public const int PickDocketLayout = 2131427434;
			
			public const int PickDocketTabbedLayout = 2131427435;
			
			public const int PickGTINLayout = 2131427436;
			
			public const int PickItemsLayout = 2131427437;
			
			public const int PickLocationLayout = 2131427438;
			
			public const int PickProductLocationRowLayout = 2131427439;
			
			public const int PickProductRowLayout = 2131427440;
			
			public const int ProductQueryLayout = 2131427441;
			
			public const int ProductReadingRowLayout = 2131427442;
			
			public const int ProductSerialLayout = 2131427443;
			
			public const int PutDocketAllocationDetailRowLayout = 2131427444;
			
			public const int PutDocketAllocationGroupRowLayout = 2131427445;
			
			public const int PutDocketItemsLayout = 2131427446;
			
			public const int PutDocketLayout = 2131427447;
			
			public const int PutDocketTabbedLayout = 2131427448;
			
			public const int PutDocketTabsLayout = 2131427449;
			
			public const int PutProductChildLayout = 2131427450;
			
			public const int PutProductRowLayout = 2131427451;
			
			public const int RecordTemperatureLayout = 2131427452;
			
			public const int RelocateLayout = 2131427453;
			
			public const int RelocateLocationLayout = 2131427454;
			
			public const int RelocateTabbedLayout = 2131427455;
			
			public const int ReplenishmentJobAvailableStockRowLayout = 2131427456;
			
			public const int ReplenishmentJobLayout = 2131427457;
			
			public const int ReplenishmentJobMovementDateRowLayout = 2131427458;
			
			public const int ReplenishmentJobRowLayout = 2131427459;
			
			public const int ReplenishmentJobsListLayout = 2131427460;
			
			public const int RunsheetScanItemLayout = 2131427461;
			
			public const int RunsheetScanLayout = 2131427462;
			
			public const int RunsheetSelectLayout = 2131427463;
			
			public const int RunsheetSelectRowLayout = 2131427464;
			
			public const int ScanButton = 2131427465;
			
			public const int ScanQueryDialogLayout = 2131427466;
			
			public const int select_dialog_item_material = 2131427467;
			
			public const int select_dialog_multichoice_material = 2131427468;
			
			public const int select_dialog_singlechoice_material = 2131427469;
			
			public const int SelectAvailableStockLayout = 2131427470;
			
			public const int SelectAvailableStockRowLayout = 2131427471;
			
			public const int SelectLicencePlateLayout = 2131427472;
			
			public const int SelectLicencePlateRowLayout = 2131427473;
			
			public const int SplashLayout = 2131427474;
			
			public const int StockTakeJobLayout = 2131427475;
			
			public const int StockTakeJobRowLayout = 2131427476;
			
			public const int StockTakeJobsListLayout = 2131427477;
			
			public const int StockTakeLayout = 2131427478;
			
			public const int StockTakeLocationRowNameRowLayout = 2131427479;
			
			public const int StorageBinLayout = 2131427480;
			
			public const int support_simple_spinner_dropdown_item = 2131427481;
			
			public const int TabLayoutTest = 2131427482;
			
			public const int TabsLayout = 2131427483;
			
			public const int TrailerLoadListLayout = 2131427484;
			
			public const int TrailerLoadMissingItemsLayout = 2131427485;
			
			public const int TrailerLoadScanItemLayout = 2131427486;
			
			public const int TrailerLoadScanLayout = 2131427487;
			
			public const int TrailerLoadSearchRowLayout = 2131427488;
			
			public const int WarehouseMenuLayout = 2131427489;
			
			public const int zxingscanneractivitylayout = 2131427490;
			
			public const int zxingscannerfragmentlayout = 2131427491;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class Menu
		{
			
			public const int homeFragmentToolbarMenu = 2131492864;
			
			public const int homenavmenu = 2131492865;
			
			public const int homeToolbarMenu = 2131492866;
			
			public const int labelScanToolbarMenu = 2131492867;
			
			public const int loginToolbarMenu = 2131492868;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public class Raw
		{
			
			public const int chime = 2131558400;
			
			public const int chime_up = 2131558401;
			
			public const int Exit = 2131558402;
			
			public const int Failure = 2131558403;
			
			public const int Success = 2131558404;
			
			static Raw()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw()
			{
			}
		}
		
		public class String
		{
			
			public const int abc_action_bar_home_description = 2131623938;
			
			public const int abc_action_bar_up_description = 2131623939;
			
			public const int abc_action_menu_overflow_description = 2131623940;
			
			public const int abc_action_mode_done = 2131623941;
			
			public const int abc_activitychooserview_choose_application = 2131623943;
			
			public const int abc_activity_chooser_view_see_all = 2131623942;
			
			public const int abc_capital_off = 2131623944;
			
			public const int abc_capital_on = 2131623945;
			
			public const int abc_font_family_body_1_material = 2131623946;
			
			public const int abc_font_family_body_2_material = 2131623947;
			
			public const int abc_font_family_button_material = 2131623948;
			
			public const int abc_font_family_caption_material = 2131623949;
			
			public const int abc_font_family_display_1_material = 2131623950;
			
			public const int abc_font_family_display_2_material = 2131623951;
			
			public const int abc_font_family_display_3_material = 2131623952;
			
			public const int abc_font_family_display_4_material = 2131623953;
			
			public const int abc_font_family_headline_material = 2131623954;
			
			public const int abc_font_family_menu_material = 2131623955;
			
			public const int abc_font_family_subhead_material = 2131623956;
			
			public const int abc_font_family_title_material = 2131623957;
			
			public const int abc_menu_alt_shortcut_label = 2131623958;
			
			public const int abc_menu_ctrl_shortcut_label = 2131623959;
			
			public const int abc_menu_delete_shortcut_label = 2131623960;
			
			public const int abc_menu_enter_shortcut_label = 2131623961;
			
			public const int abc_menu_function_shortcut_label = 2131623962;
			
			public const int abc_menu_meta_shortcut_label = 2131623963;
			
			public const int abc_menu_shift_shortcut_label = 2131623964;
			
			public const int abc_menu_space_shortcut_label = 2131623965;
			
			public const int abc_menu_sym_shortcut_label = 2131623966;
			
			public const int abc_prepend_shortcut_label = 2131623967;
			
			public const int abc_search_hint = 2131623968;
			
			public const int abc_searchview_description_clear = 2131623969;
			
			public const int abc_searchview_description_query = 2131623970;
			
			public const int abc_searchview_description_search = 2131623971;
			
			public const int abc_searchview_description_submit = 2131623972;
			
			public const int abc_searchview_description_voice = 2131623973;
			
			public const int abc_shareactionprovider_share_with = 2131623974;
			
			public const int abc_shareactionprovider_share_with_application = 2131623975;
			
			public const int abc_toolbar_collapse_description = 2131623976;
			
			public const int appbar_scrolling_view_behavior = 2131623978;
			
			public const int ApplicationName = 2131623936;
			
			public const int app_name = 2131623977;
			
			public const int bottom_sheet_behavior = 2131623979;
			
			public const int character_counter_content_description = 2131623980;
			
			public const int character_counter_pattern = 2131623981;
			
			public const int close_drawer = 2131623982;
			
			public const int fab_transformation_scrim_behavior = 2131623983;
			
			public const int fab_transformation_sheet_behavior = 2131623984;
			
			public const int Hello = 2131623937;
			
			public const int hide_bottom_view_on_scroll_behavior = 2131623985;
			
			public const int mtrl_chip_close_icon_content_description = 2131623986;
			
			public const int open_drawer = 2131623987;
			
			public const int password_toggle_content_description = 2131623988;
			
			public const int path_password_eye = 2131623989;
			
			public const int path_password_eye_mask_strike_through = 2131623990;
			
			public const int path_password_eye_mask_visible = 2131623991;
			
			public const int path_password_strike_through = 2131623992;
			
			public const int search_menu_title = 2131623993;
			
			public const int status_bar_notification_info_overflow = 2131623994;
			
			public const int strBottomLine = 2131623995;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
	}
}
#pragma warning restore 1591
