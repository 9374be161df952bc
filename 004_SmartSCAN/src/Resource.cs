/*
 * Maps each color and dimension resource name to its Android integer resource ID as compile-time
 * constants, grouped in the nested Color and Dimension classes of the partial Resource class.
 * Every ID follows Android's 0xPPTTEEEE layout: the package byte is 0x7F, the type byte is 0x05
 * for Color and 0x06 for Dimension, and the low 16 bits are the entry index. Calling code passes
 * these IDs to Android resource APIs to get the actual color or size. Each nested class has a
 * static constructor that calls ResourceIdManager.UpdateIdValues from Android.Runtime, and a
 * private constructor so nothing outside it can create an instance.
 */
using Android.Runtime;

namespace SmartSCAN {
    public partial class Resource {
        /// <summary>
        /// Color IDs all start with 0x7F05, so an entry's index is its value minus 2131034112
        /// (0x7F050000). For example, black is 2131034143, which is index 31 (0x1F). The last
        /// entry, textErrorResponse, is 2131034298, which is index 186 (0xBA). The values are
        /// resource IDs, not ARGB colors. Resolve one with an API such as ContextCompat.GetColor
        /// before setting it on a view, or the view gets a number above two billion as its color.
        /// </summary>
        public class Color {
            /// <summary>
            /// 2131034112 is exactly 0x7F050000, entry index zero. Any new color needs its own ID
            /// in the same 0x7F05xxxx range. If two names share one ID, both resolve to the same
            /// resource and the second name's own color can never be reached.
            /// </summary>
            public const int abc_background_cache_hint_selector_material_dark = 2131034112;

            /// <summary>
            /// Dark/light pairs such as this one sit on adjacent IDs, 0x00 for _dark and 0x01 for
            /// _light, because "dark" sorts before "light". The same pattern holds for the other
            /// _material_dark/_material_light pairs in the first run of this class.
            /// </summary>
            public const int abc_background_cache_hint_selector_material_light = 2131034113;

            public const int abc_btn_colored_borderless_text_material = 2131034114;

            public const int abc_btn_colored_text_material = 2131034115;

            public const int abc_color_highlight_material = 2131034116;

            public const int abc_hint_foreground_material_dark = 2131034117;

            public const int abc_hint_foreground_material_light = 2131034118;

            public const int abc_input_method_navigation_guard = 2131034119;

            public const int abc_primary_text_disable_only_material_dark = 2131034120;

            public const int abc_primary_text_disable_only_material_light = 2131034121;

            public const int abc_primary_text_material_dark = 2131034122;

            public const int abc_primary_text_material_light = 2131034123;

            public const int abc_search_url_text = 2131034124;

            public const int abc_search_url_text_normal = 2131034125;

            public const int abc_search_url_text_pressed = 2131034126;

            public const int abc_search_url_text_selected = 2131034127;

            public const int abc_secondary_text_material_dark = 2131034128;

            public const int abc_secondary_text_material_light = 2131034129;

            public const int abc_tint_btn_checkable = 2131034130;

            public const int abc_tint_default = 2131034131;

            public const int abc_tint_edittext = 2131034132;

            public const int abc_tint_seek_thumb = 2131034133;

            public const int abc_tint_spinner = 2131034134;

            public const int abc_tint_switch_track = 2131034135;

            public const int about_purple = 2131034136;

            public const int accent_material_dark = 2131034137;

            public const int accent_material_light = 2131034138;

            public const int background_floating_material_dark = 2131034139;

            public const int background_floating_material_light = 2131034140;

            public const int background_material_dark = 2131034141;

            public const int background_material_light = 2131034142;

            /// <summary>
            /// black (0x7F05001F) and Black further down (0x7F050099) are separate constants,
            /// because C# identifiers are case-sensitive. Using the wrong one still compiles but
            /// points at a different resource.
            /// </summary>
            public const int black = 2131034143;

            /// <summary>
            /// Blue gets 0x20, directly after black's 0x1F and before bright_foreground_*. So in
            /// this first run of the class, names are ordered without regard to case, and a leading
            /// capital does not move an entry forward.
            /// </summary>
            public const int Blue = 2131034144;

            public const int bright_foreground_disabled_material_dark = 2131034145;

            public const int bright_foreground_disabled_material_light = 2131034146;

            public const int bright_foreground_inverse_material_dark = 2131034147;

            public const int bright_foreground_inverse_material_light = 2131034148;

            public const int bright_foreground_material_dark = 2131034149;

            public const int bright_foreground_material_light = 2131034150;

            public const int button_material_dark = 2131034151;

            public const int button_material_light = 2131034152;

            public const int buttonpressorange = 2131034153;

            public const int cardview_dark_background = 2131034154;

            public const int cardview_light_background = 2131034155;

            public const int cardview_shadow_end_color = 2131034156;

            public const int cardview_shadow_start_color = 2131034157;

            public const int color_white_semitransparent = 2131034158;

            /// <summary>
            /// customer (0x2F), fleetcode (0x46 further down) and product (0x87) are color IDs even
            /// though their names do not describe a color. An entry's kind comes only from the
            /// class it is declared in, which here gives the 0x05 type byte.
            /// </summary>
            public const int customer = 2131034159;

            public const int darkTrans = 2131034160;

            public const int darkTransparent = 2131034161;

            public const int delivery_red = 2131034162;

            public const int design_bottom_navigation_shadow_color = 2131034163;

            /// <summary>
            /// A name that is a prefix of another gets the lower ID. design_default_color_primary
            /// is 0x34 and design_default_color_primary_dark is 0x35.
            /// </summary>
            public const int design_default_color_primary = 2131034164;

            public const int design_default_color_primary_dark = 2131034165;

            public const int design_error = 2131034166;

            public const int design_fab_shadow_end_color = 2131034167;

            public const int design_fab_shadow_mid_color = 2131034168;

            public const int design_fab_shadow_start_color = 2131034169;

            public const int design_fab_stroke_end_inner_color = 2131034170;

            public const int design_fab_stroke_end_outer_color = 2131034171;

            public const int design_fab_stroke_top_inner_color = 2131034172;

            public const int design_fab_stroke_top_outer_color = 2131034173;

            public const int design_snackbar_background_color = 2131034174;

            public const int design_tint_password_toggle = 2131034175;

            public const int dim_foreground_disabled_material_dark = 2131034176;

            public const int dim_foreground_disabled_material_light = 2131034177;

            public const int dim_foreground_material_dark = 2131034178;

            public const int dim_foreground_material_light = 2131034179;

            public const int error_color_material_dark = 2131034180;

            public const int error_color_material_light = 2131034181;

            public const int fleetcode = 2131034182;

            public const int foreground_material_dark = 2131034183;

            public const int foreground_material_light = 2131034184;

            public const int highlighted_text_material_dark = 2131034185;

            public const int highlighted_text_material_light = 2131034186;

            /// <summary>
            /// Declaration order here does not have to match ID order. obderoOrange is 0x7F05004B,
            /// license is 0x7F05004C, and the two entries that follow, lightTrans and
            /// lightTransparent, are 0x7F05004D and 0x7F05004E. Only the values matter, and each
            /// must stay unique within the type.
            /// </summary>
            public const int obderoOrange = 2131034187;

            public const int lightTrans = 2131034189;

            public const int lightTransparent = 2131034190;

            /// <summary>
            /// license sits between obderoOrange and lightTrans in ID order even though it is
            /// declared after them. Moving the line does not change its ID.
            /// </summary>
            public const int license = 2131034188;

            /// <summary>
            /// lightgray is 2131034191 (0x4F), continuing the ascending IDs after lightTransparent
            /// at 0x4E. From here the declaration order matches the ID order again.
            /// </summary>
            public const int lightgray = 2131034191;

            public const int lightorange = 2131034192;

            public const int location = 2131034193;

            public const int locked_location_green = 2131034194;

            public const int material_blue_grey_800 = 2131034195;

            public const int material_blue_grey_900 = 2131034196;

            public const int material_blue_grey_950 = 2131034197;

            public const int material_deep_teal_200 = 2131034198;

            public const int material_deep_teal_500 = 2131034199;

            public const int material_grey_100 = 2131034200;

            public const int material_grey_300 = 2131034201;

            /// <summary>
            /// material_grey_50 (0x5A) comes after material_grey_300 (0x59) and before
            /// material_grey_600 (0x5B). Ordering compares the names as text, so "50" sorts after
            /// "300". A bigger number in the name says nothing about the ID.
            /// </summary>
            public const int material_grey_50 = 2131034202;

            public const int material_grey_600 = 2131034203;

            public const int material_grey_800 = 2131034204;

            public const int material_grey_850 = 2131034205;

            public const int material_grey_900 = 2131034206;

            public const int mtrl_bottom_nav_colored_item_tint = 2131034207;

            public const int mtrl_bottom_nav_item_tint = 2131034208;

            public const int mtrl_btn_bg_color_disabled = 2131034209;

            public const int mtrl_btn_bg_color_selector = 2131034210;

            public const int mtrl_btn_ripple_color = 2131034211;

            public const int mtrl_btn_stroke_color_selector = 2131034212;

            public const int mtrl_btn_text_btn_ripple_color = 2131034213;

            public const int mtrl_btn_text_color_disabled = 2131034214;

            public const int mtrl_btn_text_color_selector = 2131034215;

            public const int mtrl_btn_transparent_bg_color = 2131034216;

            public const int mtrl_chip_background_color = 2131034217;

            public const int mtrl_chip_close_icon_tint = 2131034218;

            public const int mtrl_chip_ripple_color = 2131034219;

            public const int mtrl_chip_text_color = 2131034220;

            public const int mtrl_fab_ripple_color = 2131034221;

            public const int mtrl_scrim_color = 2131034222;

            public const int mtrl_tabs_colored_ripple_color = 2131034223;

            public const int mtrl_tabs_icon_color_selector = 2131034224;

            public const int mtrl_tabs_icon_color_selector_colored = 2131034225;

            public const int mtrl_tabs_legacy_text_color_selector = 2131034226;

            public const int mtrl_tabs_ripple_color = 2131034227;

            public const int mtrl_text_btn_text_color_selector = 2131034228;

            public const int mtrl_textinput_default_box_stroke_color = 2131034229;

            public const int mtrl_textinput_disabled_color = 2131034230;

            public const int mtrl_textinput_filled_box_default_background_color = 2131034231;

            public const int mtrl_textinput_hovered_box_stroke_color = 2131034232;

            public const int notification_action_color_filter = 2131034233;

            public const int notification_icon_bg_color = 2131034234;

            public const int notification_material_background_media_default_color = 2131034235;

            public const int orange = 2131034236;

            public const int pallet_yellow = 2131034237;

            public const int pickup_green = 2131034238;

            public const int primary_dark_material_dark = 2131034239;

            public const int primary_dark_material_light = 2131034240;

            public const int primary_material_dark = 2131034241;

            public const int primary_material_light = 2131034242;

            public const int primary_text_default_material_dark = 2131034243;

            public const int primary_text_default_material_light = 2131034244;

            public const int primary_text_disabled_material_dark = 2131034245;

            public const int primary_text_disabled_material_light = 2131034246;

            /// <summary>
            /// Like customer and fleetcode, product is just a color ID, 2131034247 (0x7F050087). A
            /// value looked up through it is a color, whatever the name suggests.
            /// </summary>
            public const int product = 2131034247;

            public const int ripple_material_dark = 2131034248;

            public const int ripple_material_light = 2131034249;

            public const int secondary_text_default_material_dark = 2131034250;

            public const int secondary_text_default_material_light = 2131034251;

            public const int secondary_text_disabled_material_dark = 2131034252;

            public const int secondary_text_disabled_material_light = 2131034253;

            public const int stocktake_green = 2131034254;

            public const int switch_thumb_disabled_material_dark = 2131034255;

            public const int switch_thumb_disabled_material_light = 2131034256;

            public const int switch_thumb_material_dark = 2131034257;

            public const int switch_thumb_material_light = 2131034258;

            public const int switch_thumb_normal_material_dark = 2131034259;

            public const int switch_thumb_normal_material_light = 2131034260;

            public const int tooltip_background_dark = 2131034261;

            public const int tooltip_background_light = 2131034262;

            public const int trans = 2131034263;

            /// <summary>
            /// white (0x98) ends the first alphabetical run. The next constant, Black at 0x99,
            /// starts a second run: Black, DarkGreen, LittleRed and Violet come first, then the
            /// lowercase names from app_theme_button_text_colour to textErrorResponse. The IDs keep
            /// rising by one per line, but the names restart their alphabetical order.
            /// </summary>
            public const int white = 2131034264;

            /// <summary>
            /// If an Android error message reports resource ID #0x7f050099, subtracting 0x7F050000
            /// gives 0x99 (153). That is this Black entry, not the lowercase black at 0x1F.
            /// </summary>
            public const int Black = 2131034265;

            /// <summary>
            /// DarkGreen (0x9A) and dark_green (0xA3) are different constants with different IDs,
            /// even though their names differ only by case and an underscore. Anything that changes
            /// one color resource does not change the other.
            /// </summary>
            public const int DarkGreen = 2131034266;

            public const int LittleRed = 2131034267;

            public const int Violet = 2131034268;

            public const int app_theme_button_text_colour = 2131034269;

            public const int app_theme_button_text_colour_red = 2131034270;

            public const int colorBlack = 2131034271;

            public const int colorPrimaryDark = 2131034272;

            public const int colorTextOffBlack = 2131034273;

            public const int colorWarning = 2131034274;

            public const int dark_green = 2131034275;

            public const int dataQueryGreenTextColor = 2131034276;

            public const int error_message_color = 2131034277;

            public const int error_notification = 2131034278;

            /// <summary>
            /// error_red (0xA7) belongs to the second run, while error_color_material_dark and
            /// error_color_material_light sit at 0x44 and 0x45 in the first. Names that look
            /// related can be far apart in the ID range, so the numbers do not show which entries
            /// belong together.
            /// </summary>
            public const int error_red = 2131034279;

            public const int error_text_base = 2131034280;

            public const int fieldEntryRedTextColor = 2131034281;

            public const int green = 2131034282;

            public const int green_check_Color = 2131034283;

            public const int ibmmediumgrayblue = 2131034284;

            public const int ibmorangered = 2131034285;

            public const int light_red = 2131034286;

            public const int lta_primary = 2131034287;

            /// <summary>
            /// material_red_500 (0xB0) sits in the second run, away from the other material_*
            /// entries at 0x53 to 0x5E. This follows from the ordering within each run, not from
            /// any grouping by name.
            /// </summary>
            public const int material_red_500 = 2131034288;

            /// <summary>
            /// primaryColour (0xB1), colorPrimaryDark (0xA0), lta_primary (0xAF) and
            /// primary_material_dark/primary_material_light (0x81/0x82) are five different IDs.
            /// Code that needs the primary color has to pick one constant explicitly.
            /// </summary>
            public const int primaryColour = 2131034289;

            /// <summary>
            /// red is 2131034290 (0xB2). red_response_text follows at 0xB3, the same prefix-first
            /// rule seen with design_default_color_primary.
            /// </summary>
            public const int red = 2131034290;

            public const int red_response_text = 2131034291;

            public const int rowselectedstyle = 2131034292;

            public const int smartscan_ink_green = 2131034293;

            public const int smartscan_ink_red = 2131034294;

            public const int smartsorter_blue = 2131034295;

            public const int spinner_text_color = 2131034296;

            public const int teal = 2131034297;

            /// <summary>
            /// textErrorResponse is the highest Color ID, 0x7F0500BA. A new color placed after it
            /// in ID order would take 0x7F0500BB, still inside the 0x05 type, as long as no other
            /// entry already uses that value.
            /// </summary>
            public const int textErrorResponse = 2131034298;

            /// <summary>
            /// A static constructor runs at most once per type, before the first instance is
            /// created or a static member that needs initialization is used. const fields are
            /// copied into calling code as literals at compile time, so reading
            /// Resource.Color.black does not by itself run this constructor. That copying also
            /// means changing a value here only affects callers once they are recompiled.
            /// </summary>
            static Color() {
                
                // The call's return is not used here. If it throws, the exception surfaces as a
                // TypeInitializationException on the access that triggered the constructor, and
                // the runtime will not retry initializing Color for the rest of the process.
                ResourceIdManager.UpdateIdValues();
            }

            /// <summary>
            /// The empty private constructor leaves Color with no way to be created from outside
            /// its own body, so it serves only as a holder for constants. Because it is declared,
            /// C# does not add a public default constructor.
            /// </summary>
            private Color() {
            }
        }
        /// <summary>
        /// Dimension IDs all start with 0x7F06, so the index is the value minus 2131099648
        /// (0x7F060000). For example, MediumText is 2131099651, which is index 3. The last entry,
        /// tooltip_y_offset_touch, is 2131099877, which is index 229 (0xE5). These are IDs of
        /// dimension entries, not pixel or sp amounts. Read the size through Resources.GetDimension
        /// or GetDimensionPixelSize, which scale it for the device's display density.
        /// </summary>
        public class Dimension {
            
            /// <summary>
            /// ButtonText, LargeText, LineHeight, MediumText and SmallText take indices 0 to 4,
            /// ahead of every lowercase abc_ name. Here capitals sort before lowercase letters,
            /// unlike the first run in Color, where Blue sat between lowercase names.
            /// </summary>
            public const int ButtonText = 2131099648;
            
            public const int LargeText = 2131099649;
            
            public const int LineHeight = 2131099650;
            
            public const int MediumText = 2131099651;
            
            public const int SmallText = 2131099652;
            
            /// <summary>
            /// abc_action_bar_content_inset_material is index 5 (0x7F060005), directly after the
            /// five capitalized entries. The lowercase names then continue in one ascending run to
            /// the end of the class.
            /// </summary>
            public const int abc_action_bar_content_inset_material = 2131099653;
            
            public const int abc_action_bar_content_inset_with_nav = 2131099654;
            
            public const int abc_action_bar_default_height_material = 2131099655;
            
            public const int abc_action_bar_default_padding_end_material = 2131099656;
            
            public const int abc_action_bar_default_padding_start_material = 2131099657;
            
            public const int abc_action_bar_elevation_material = 2131099658;
            
            public const int abc_action_bar_icon_vertical_padding_material = 2131099659;
            
            public const int abc_action_bar_overflow_padding_end_material = 2131099660;
            
            public const int abc_action_bar_overflow_padding_start_material = 2131099661;
            
            public const int abc_action_bar_stacked_max_height = 2131099662;
            
            public const int abc_action_bar_stacked_tab_max_width = 2131099663;
            
            public const int abc_action_bar_subtitle_bottom_margin_material = 2131099664;
            
            public const int abc_action_bar_subtitle_top_margin_material = 2131099665;
            
            public const int abc_action_button_min_height_material = 2131099666;
            
            public const int abc_action_button_min_width_material = 2131099667;
            
            public const int abc_action_button_min_width_overflow_material = 2131099668;
            
            public const int abc_alert_dialog_button_bar_height = 2131099669;
            
            public const int abc_alert_dialog_button_dimen = 2131099670;
            
            public const int abc_button_inset_horizontal_material = 2131099671;
            
            public const int abc_button_inset_vertical_material = 2131099672;
            
            public const int abc_button_padding_horizontal_material = 2131099673;
            
            public const int abc_button_padding_vertical_material = 2131099674;
            
            public const int abc_cascading_menus_min_smallest_width = 2131099675;
            
            public const int abc_config_prefDialogWidth = 2131099676;
            
            public const int abc_control_corner_material = 2131099677;
            
            public const int abc_control_inset_material = 2131099678;
            
            public const int abc_control_padding_material = 2131099679;
            
            public const int abc_dialog_corner_radius_material = 2131099680;
            
            /// <summary>
            /// abc_dialog_fixed_height_major (0x21) and abc_dialog_fixed_height_minor (0x22) are
            /// adjacent because "major" sorts before "minor". The width pair at 0x23 and 0x24
            /// follows the same rule.
            /// </summary>
            public const int abc_dialog_fixed_height_major = 2131099681;
            
            public const int abc_dialog_fixed_height_minor = 2131099682;
            
            public const int abc_dialog_fixed_width_major = 2131099683;
            
            public const int abc_dialog_fixed_width_minor = 2131099684;
            
            public const int abc_dialog_list_padding_bottom_no_buttons = 2131099685;
            
            public const int abc_dialog_list_padding_top_no_title = 2131099686;
            
            public const int abc_dialog_min_width_major = 2131099687;
            
            public const int abc_dialog_min_width_minor = 2131099688;
            
            public const int abc_dialog_padding_material = 2131099689;
            
            public const int abc_dialog_padding_top_material = 2131099690;
            
            public const int abc_dialog_title_divider_material = 2131099691;
            
            public const int abc_disabled_alpha_material_dark = 2131099692;
            
            public const int abc_disabled_alpha_material_light = 2131099693;
            
            public const int abc_dropdownitem_icon_width = 2131099694;
            
            public const int abc_dropdownitem_text_padding_left = 2131099695;
            
            public const int abc_dropdownitem_text_padding_right = 2131099696;
            
            public const int abc_edit_text_inset_bottom_material = 2131099697;
            
            public const int abc_edit_text_inset_horizontal_material = 2131099698;
            
            public const int abc_edit_text_inset_top_material = 2131099699;
            
            public const int abc_floating_window_z = 2131099700;
            
            public const int abc_list_item_padding_horizontal_material = 2131099701;
            
            public const int abc_panel_menu_list_width = 2131099702;
            
            public const int abc_progress_bar_height_material = 2131099703;
            
            public const int abc_search_view_preferred_height = 2131099704;
            
            public const int abc_search_view_preferred_width = 2131099705;
            
            public const int abc_seekbar_track_background_height_material = 2131099706;
            
            public const int abc_seekbar_track_progress_height_material = 2131099707;
            
            public const int abc_select_dialog_padding_start_material = 2131099708;
            
            public const int abc_switch_padding = 2131099709;
            
            public const int abc_text_size_body_1_material = 2131099710;
            
            public const int abc_text_size_body_2_material = 2131099711;
            
            public const int abc_text_size_button_material = 2131099712;
            
            public const int abc_text_size_caption_material = 2131099713;
            
            public const int abc_text_size_display_1_material = 2131099714;
            
            public const int abc_text_size_display_2_material = 2131099715;
            
            public const int abc_text_size_display_3_material = 2131099716;
            
            public const int abc_text_size_display_4_material = 2131099717;
            
            public const int abc_text_size_headline_material = 2131099718;
            
            public const int abc_text_size_large_material = 2131099719;
            
            public const int abc_text_size_medium_material = 2131099720;
            
            public const int abc_text_size_menu_header_material = 2131099721;
            
            public const int abc_text_size_menu_material = 2131099722;
            
            public const int abc_text_size_small_material = 2131099723;
            
            public const int abc_text_size_subhead_material = 2131099724;
            
            public const int abc_text_size_subtitle_material_toolbar = 2131099725;
            
            public const int abc_text_size_title_material = 2131099726;
            
            public const int abc_text_size_title_material_toolbar = 2131099727;
            
            public const int cardview_compat_inset_shadow = 2131099728;
            
            public const int cardview_default_elevation = 2131099729;
            
            public const int cardview_default_radius = 2131099730;
            
            public const int compat_button_inset_horizontal_material = 2131099731;
            
            public const int compat_button_inset_vertical_material = 2131099732;
            
            public const int compat_button_padding_horizontal_material = 2131099733;
            
            public const int compat_button_padding_vertical_material = 2131099734;
            
            public const int compat_control_corner_material = 2131099735;
            
            public const int compat_notification_large_icon_max_height = 2131099736;
            
            public const int compat_notification_large_icon_max_width = 2131099737;
            
            public const int design_appbar_elevation = 2131099738;
            
            public const int design_bottom_navigation_active_item_max_width = 2131099739;
            
            public const int design_bottom_navigation_active_item_min_width = 2131099740;
            
            public const int design_bottom_navigation_active_text_size = 2131099741;
            
            public const int design_bottom_navigation_elevation = 2131099742;
            
            public const int design_bottom_navigation_height = 2131099743;
            
            public const int design_bottom_navigation_icon_size = 2131099744;
            
            public const int design_bottom_navigation_item_max_width = 2131099745;
            
            public const int design_bottom_navigation_item_min_width = 2131099746;
            
            public const int design_bottom_navigation_margin = 2131099747;
            
            public const int design_bottom_navigation_shadow_height = 2131099748;
            
            public const int design_bottom_navigation_text_size = 2131099749;
            
            public const int design_bottom_sheet_modal_elevation = 2131099750;
            
            public const int design_bottom_sheet_peek_height_min = 2131099751;
            
            public const int design_fab_border_width = 2131099752;
            
            public const int design_fab_elevation = 2131099753;
            
            public const int design_fab_image_size = 2131099754;
            
            public const int design_fab_size_mini = 2131099755;
            
            public const int design_fab_size_normal = 2131099756;
            
            public const int design_fab_translation_z_hovered_focused = 2131099757;
            
            public const int design_fab_translation_z_pressed = 2131099758;
            
            public const int design_navigation_elevation = 2131099759;
            
            public const int design_navigation_icon_padding = 2131099760;
            
            public const int design_navigation_icon_size = 2131099761;
            
            public const int design_navigation_item_horizontal_padding = 2131099762;
            
            public const int design_navigation_item_icon_padding = 2131099763;
            
            public const int design_navigation_max_width = 2131099764;
            
            public const int design_navigation_padding_bottom = 2131099765;
            
            public const int design_navigation_separator_vertical_padding = 2131099766;
            
            public const int design_snackbar_action_inline_max_width = 2131099767;
            
            public const int design_snackbar_background_corner_radius = 2131099768;
            
            public const int design_snackbar_elevation = 2131099769;
            
            public const int design_snackbar_extra_spacing_horizontal = 2131099770;
            
            public const int design_snackbar_max_width = 2131099771;
            
            public const int design_snackbar_min_width = 2131099772;
            
            public const int design_snackbar_padding_horizontal = 2131099773;
            
            public const int design_snackbar_padding_vertical = 2131099774;
            
            /// <summary>
            /// design_snackbar_padding_vertical_2lines (0x7F) comes directly after
            /// design_snackbar_padding_vertical (0x7E), because a name sorts right after any name
            /// that is a prefix of it.
            /// </summary>
            public const int design_snackbar_padding_vertical_2lines = 2131099775;
            
            public const int design_snackbar_text_size = 2131099776;
            
            public const int design_tab_max_width = 2131099777;
            
            public const int design_tab_scrollable_min_width = 2131099778;
            
            public const int design_tab_text_size = 2131099779;
            
            public const int design_tab_text_size_2line = 2131099780;
            
            public const int design_textinput_caption_translate_y = 2131099781;
            
            public const int disabled_alpha_material_dark = 2131099782;
            
            public const int disabled_alpha_material_light = 2131099783;
            
            public const int fastscroll_default_thickness = 2131099784;
            
            public const int fastscroll_margin = 2131099785;
            
            public const int fastscroll_minimum_range = 2131099786;
            
            public const int highlight_alpha_material_colored = 2131099787;
            
            public const int highlight_alpha_material_dark = 2131099788;
            
            public const int highlight_alpha_material_light = 2131099789;
            
            public const int hint_alpha_material_dark = 2131099790;
            
            public const int hint_alpha_material_light = 2131099791;
            
            public const int hint_pressed_alpha_material_dark = 2131099792;
            
            public const int hint_pressed_alpha_material_light = 2131099793;
            
            public const int item_touch_helper_max_drag_scroll_per_frame = 2131099794;
            
            public const int item_touch_helper_swipe_escape_max_velocity = 2131099795;
            
            public const int item_touch_helper_swipe_escape_velocity = 2131099796;
            
            /// <summary>
            /// The six lscapeTablet entries, indices 0x95 to 0x9A, use the same suffixes as the
            /// capitalized entries at the top (ButtonText, LargeText, LineHeight, MediumText,
            /// SmallText) plus Margin. They are separate IDs, so switching between the two sets
            /// means choosing a different constant, not changing a value.
            /// </summary>
            public const int lscapeTabletButtonText = 2131099797;
            
            public const int lscapeTabletLargeText = 2131099798;
            
            public const int lscapeTabletLineHeight = 2131099799;
            
            /// <summary>
            /// lscapeTabletMargin is 2131099800 (0x98). It falls between LineHeight (0x97) and
            /// MediumText (0x99) because of alphabetical order, and has no counterpart among the
            /// top five entries.
            /// </summary>
            public const int lscapeTabletMargin = 2131099800;
            
            public const int lscapeTabletMediumText = 2131099801;
            
            public const int lscapeTabletSmallText = 2131099802;
            
            public const int mtrl_bottomappbar_fabOffsetEndMode = 2131099803;
            
            public const int mtrl_bottomappbar_fab_cradle_margin = 2131099804;
            
            public const int mtrl_bottomappbar_fab_cradle_rounded_corner_radius = 2131099805;
            
            public const int mtrl_bottomappbar_fab_cradle_vertical_offset = 2131099806;
            
            public const int mtrl_bottomappbar_height = 2131099807;
            
            public const int mtrl_btn_corner_radius = 2131099808;
            
            public const int mtrl_btn_dialog_btn_min_width = 2131099809;
            
            public const int mtrl_btn_disabled_elevation = 2131099810;
            
            public const int mtrl_btn_disabled_z = 2131099811;
            
            public const int mtrl_btn_elevation = 2131099812;
            
            public const int mtrl_btn_focused_z = 2131099813;
            
            public const int mtrl_btn_hovered_z = 2131099814;
            
            public const int mtrl_btn_icon_btn_padding_left = 2131099815;
            
            public const int mtrl_btn_icon_padding = 2131099816;
            
            public const int mtrl_btn_inset = 2131099817;
            
            public const int mtrl_btn_letter_spacing = 2131099818;
            
            public const int mtrl_btn_padding_bottom = 2131099819;
            
            public const int mtrl_btn_padding_left = 2131099820;
            
            public const int mtrl_btn_padding_right = 2131099821;
            
            public const int mtrl_btn_padding_top = 2131099822;
            
            public const int mtrl_btn_pressed_z = 2131099823;
            
            public const int mtrl_btn_stroke_size = 2131099824;
            
            public const int mtrl_btn_text_btn_icon_padding = 2131099825;
            
            public const int mtrl_btn_text_btn_padding_left = 2131099826;
            
            public const int mtrl_btn_text_btn_padding_right = 2131099827;
            
            public const int mtrl_btn_text_size = 2131099828;
            
            /// <summary>
            /// mtrl_btn_z (0xB5) comes after mtrl_btn_text_size (0xB4). "z" sorts after "text", so
            /// names ending in a short suffix do not necessarily get the lower ID.
            /// </summary>
            public const int mtrl_btn_z = 2131099829;
            
            public const int mtrl_card_elevation = 2131099830;
            
            public const int mtrl_card_spacing = 2131099831;
            
            public const int mtrl_chip_pressed_translation_z = 2131099832;
            
            public const int mtrl_chip_text_size = 2131099833;
            
            public const int mtrl_fab_elevation = 2131099834;
            
            public const int mtrl_fab_translation_z_hovered_focused = 2131099835;
            
            public const int mtrl_fab_translation_z_pressed = 2131099836;
            
            public const int mtrl_navigation_elevation = 2131099837;
            
            public const int mtrl_navigation_item_horizontal_padding = 2131099838;
            
            public const int mtrl_navigation_item_icon_padding = 2131099839;
            
            public const int mtrl_snackbar_background_corner_radius = 2131099840;
            
            public const int mtrl_snackbar_margin = 2131099841;
            
            public const int mtrl_textinput_box_bottom_offset = 2131099842;
            
            public const int mtrl_textinput_box_corner_radius_medium = 2131099843;
            
            public const int mtrl_textinput_box_corner_radius_small = 2131099844;
            
            public const int mtrl_textinput_box_label_cutout_padding = 2131099845;
            
            public const int mtrl_textinput_box_padding_end = 2131099846;
            
            public const int mtrl_textinput_box_stroke_width_default = 2131099847;
            
            public const int mtrl_textinput_box_stroke_width_focused = 2131099848;
            
            public const int mtrl_textinput_outline_box_expanded_padding = 2131099849;
            
            public const int mtrl_toolbar_default_height = 2131099850;
            
            public const int notification_action_icon_size = 2131099851;
            
            public const int notification_action_text_size = 2131099852;
            
            public const int notification_big_circle_margin = 2131099853;
            
            public const int notification_content_margin_start = 2131099854;
            
            public const int notification_large_icon_height = 2131099855;
            
            public const int notification_large_icon_width = 2131099856;
            
            public const int notification_main_column_padding_top = 2131099857;
            
            public const int notification_media_narrow_margin = 2131099858;
            
            public const int notification_right_icon_size = 2131099859;
            
            public const int notification_right_side_padding_top = 2131099860;
            
            public const int notification_small_icon_background_padding = 2131099861;
            
            public const int notification_small_icon_size_as_large = 2131099862;
            
            public const int notification_subtext_size = 2131099863;
            
            /// <summary>
            /// If an Android error message reports resource ID #0x7f0600d8, subtracting 0x7F060000
            /// gives 0xD8 (216). That is this entry, notification_top_pad at 2131099864. The same
            /// subtraction maps any ID in such a message back to a name in this class.
            /// </summary>
            public const int notification_top_pad = 2131099864;
            
            public const int notification_top_pad_large_text = 2131099865;
            
            public const int subtitle_corner_radius = 2131099866;
            
            public const int subtitle_outline_width = 2131099867;
            
            public const int subtitle_shadow_offset = 2131099868;
            
            public const int subtitle_shadow_radius = 2131099869;
            
            public const int tooltip_corner_radius = 2131099870;
            
            public const int tooltip_horizontal_padding = 2131099871;
            
            public const int tooltip_margin = 2131099872;
            
            public const int tooltip_precise_anchor_extra_offset = 2131099873;
            
            public const int tooltip_precise_anchor_threshold = 2131099874;
            
            public const int tooltip_vertical_padding = 2131099875;
            
            public const int tooltip_y_offset_non_touch = 2131099876;
            
            /// <summary>
            /// tooltip_y_offset_touch is the highest Dimension ID, 0x7F0600E5. Dimension IDs never
            /// overlap Color IDs, because the type byte (0x06 vs 0x05) keeps the two ranges apart.
            /// </summary>
            public const int tooltip_y_offset_touch = 2131099877;
            
            /// <summary>
            /// Dimension has its own static constructor, separate from Color's. Initializing one
            /// class does not initialize the other, so UpdateIdValues can run once for each class,
            /// at most twice across the two. As with Color, reading a const here does not trigger
            /// it.
            /// </summary>
            static Dimension() {
                
                // A failure here makes only Dimension unusable, through a
                // TypeInitializationException. Color's initialization is unaffected, because each
                // class is initialized independently.
                ResourceIdManager.UpdateIdValues();
            }

            /// <summary>
            /// As in Color, this empty private constructor keeps the class a constants-only holder
            /// and stops C# from adding a public default constructor.
            /// </summary>
            private Dimension() {
            }
        }
    }
}
