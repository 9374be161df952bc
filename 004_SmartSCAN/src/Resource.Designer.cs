#pragma warning disable 1591

namespace SmartSCAN
{
	public partial class Resource
	{
		public partial class Anim
		{
			
			public const int activity_left_out = 2130771972;
			
			public const int activity_right_in = 2130771975;
			
			public const int right_slide_in = 2130772002;
			
			public const int right_slide_out = 2130772003;
			
			static Anim()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Anim()
			{
			}
		}
		
		public partial class Animation
		{
			
			public const int Activity_Slide_Up = 2130771976;
			
			public const int Activity_Stay = 2130771977;
			
			public const int Enter = 2130771985;
			
			public const int Exit = 2130771987;
			
			public const int abc_fade_in = 2130771968;
			
			public const int abc_fade_out = 2130771969;
			
			public const int abc_slide_in_bottom = 2130771970;
			
			public const int abc_slide_out_top = 2130771971;
			
			public const int activity_next_in = 2130771973;
			
			public const int activity_next_out = 2130771974;
			
			public const int anim_enter_from_right = 2130771978;
			
			public const int anim_exit_to_left_short = 2130771979;
			
			public const int animate_no_slide = 2130771980;
			
			public const int animate_slide_in_left = 2130771981;
			
			public const int animate_slide_in_right = 2130771982;
			
			public const int animate_slide_out_right = 2130771983;
			
			public const int close_next = 2130771984;
			
			public const int enter_from_right = 2130771986;
			
			public const int fade_in = 2130771988;
			
			public const int fade_out = 2130771989;
			
			public const int fadein = 2130771990;
			
			public const int fadeout = 2130771991;
			
			public const int from_up_fade_in = 2130771992;
			
			public const int in_slide_right = 2130771993;
			
			public const int leave_to_left = 2130771994;
			
			public const int left_in = 2130771995;
			
			public const int open_from_right = 2130771996;
			
			public const int open_next = 2130771997;
			
			public const int out_slide_right = 2130771998;
			
			public const int pop_in = 2130771999;
			
			public const int pop_out = 2130772000;
			
			public const int right_out = 2130772001;
			
			public const int short_fade_in = 2130772004;
			
			public const int short_fade_out = 2130772005;
			
			public const int slide_from_right = 2130772006;
			
			public const int slide_in_left = 2130772007;
			
			public const int slide_in_right = 2130772008;
			
			public const int slide_left_in = 2130772009;
			
			public const int slide_left_out = 2130772010;
			
			public const int slide_out_right = 2130772011;
			
			public const int slide_pop_in_left = 2130772012;
			
			public const int slide_pop_out_right = 2130772013;
			
			public const int slide_to_left = 2130772014;
			
			static Animation()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation()
			{
			}
		}
		
		public partial class Drawable
		{
			
			public const int HappyFace_phone_1_1 = 2131165184;
			
			public const int SadFace_phone_1_1 = 2131165185;
			
			public const int accept_icon_medium = 2131165186;
			
			public const int barcode_28x28 = 2131165187;
			
			public const int cancel_upscale512x512 = 2131165188;
			
			public const int checkmark_small = 2131165189;
			
			public const int connote_28x28 = 2131165190;
			
			public const int cross = 2131165191;
			
			public const int customeinputdark = 2131165192;
			
			public const int customeinputfocus = 2131165193;
			
			public const int dock_28x28 = 2131165194;
			
			public const int err_crossmark_small = 2131165195;
			
			public const int error = 2131165196;
			
			public const int error_button = 2131165197;
			
			public const int erroricon = 2131165198;
			
			public const int exclamation_mark = 2131165199;
			
			public const int goodicon = 2131165200;
			
			public const int ic_error = 2131165201;
			
			public const int ic_success = 2131165202;
			
			public const int ic_thumb_down_white_24dp = 2131165203;
			
			public const int ic_thumb_up_white_24dp = 2131165204;
			
			public const int info = 2131165205;
			
			public const int info_28x28 = 2131165206;
			
			public const int invaliditem = 2131165207;
			
			public const int labelscan_28x28 = 2131165208;
			
			public const int loading_28x28 = 2131165209;
			
			public const int manifest_28x28 = 2131165210;
			
			public const int person_28x28 = 2131165211;
			
			public const int relocate_28x28 = 2131165212;
			
			public const int replenishment_28x28 = 2131165213;
			
			public const int runsheetselect_28x28 = 2131165214;
			
			public const int stocktake_28x28 = 2131165215;
			
			public const int tick = 2131165216;
			
			public const int tickGreen = 2131165217;
			
			public const int validitem = 2131165218;
			
			public const int warning = 2131165219;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			public const int AboutBranchLabelTextView = 2131230720;
			
			public const int AboutBranchTextView = 2131230721;
			
			public const int AboutDepotLabelTextView = 2131230722;
			
			public const int AboutDepotTextView = 2131230723;
			
			public const int AboutDeviceIDandTypeTextView = 2131230724;
			
			public const int AboutInstalledTextView = 2131230725;
			
			public const int AboutNetworkStateTextView = 2131230726;
			
			public const int AboutQuietModeChkBox = 2131230727;
			
			public const int AboutSetupButton = 2131230728;
			
			public const int AboutUserTextView = 2131230729;
			
			public const int AboutVersionTextView = 2131230730;
			
			public const int AboutWarehouseLabelTextView = 2131230731;
			
			public const int AboutWarehouseTextView = 2131230732;
			
			public const int AttributeTextLabel = 2131230733;
			
			public const int AttributeTextValue = 2131230734;
			
			public const int CubeValue = 2131230735;
			
			public const int DepartArriveLabel = 2131230736;
			
			public const int DepartArriveValue = 2131230737;
			
			public const int DescriptionValue = 2131230738;
			
			public const int DestinationAddressLabelTextView = 2131230739;
			
			public const int DestinationAddressTextView = 2131230740;
			
			public const int DimValue = 2131230741;
			
			public const int Icon = 2131230742;
			
			public const int LPLabelValue = 2131230743;
			
			public const int LPPalletValue = 2131230744;
			
			public const int LPValue = 2131230745;
			
			public const int ManifestDate = 2131230746;
			
			public const int PalletCubeValue = 2131230747;
			
			public const int PalletDimsValue = 2131230748;
			
			public const int PalletQuantityValue = 2131230749;
			
			public const int PalletSpaceActualValue = 2131230750;
			
			public const int PalletSpaceValue = 2131230751;
			
			public const int PalletWeightValue = 2131230752;
			
			public const int ProductHeaderValue = 2131230753;
			
			public const int ProductReadingFromValue = 2131230754;
			
			public const int ProductReadingToValue = 2131230755;
			
			public const int PutInstructionsLabel = 2131230756;
			
			public const int PutInstructionsValue = 2131230757;
			
			public const int QuantityField = 2131230758;
			
			public const int QuantityValue = 2131230759;
			
			public const int ReceiverValue = 2131230760;
			
			public const int RelocateTabbedFragmentContainerView = 2131230761;
			
			public const int SCCode = 2131230762;
			
			public const int SCDescription = 2131230763;
			
			public const int ScannerSource = 2131230764;
			
			public const int SoftwareUpdateProgressBar = 2131230765;
			
			public const int SoftwareUpdateStatusTextView = 2131230766;
			
			public const int Text = 2131230767;
			
			public const int UNCodeLabel = 2131230768;
			
			public const int UNCodeTextLabel = 2131230769;
			
			public const int UNCodeTextValue = 2131230770;
			
			public const int UNCodeValue = 2131230771;
			
			public const int WeightValue = 2131230772;
			
			public const int _aiValues = 2131230773;
			
			public const int _availableStockList = 2131230774;
			
			public const int _clearButton = 2131230775;
			
			public const int _confirmed = 2131230776;
			
			public const int _groupPickList = 2131230777;
			
			public const int _location = 2131230778;
			
			public const int _product = 2131230779;
			
			public const int _quantity = 2131230780;
			
			public const int _reference = 2131230781;
			
			public const int action_applylp = 2131230782;
			
			public const int action_logout = 2131230783;
			
			public const int action_main_menu = 2131230784;
			
			public const int addTemp = 2131230785;
			
			public const int allocDescription = 2131230786;
			
			public const int allocationLabel = 2131230787;
			
			public const int allocationText = 2131230788;
			
			public const int attributeLabel = 2131230789;
			
			public const int attributeTextValue = 2131230790;
			
			public const int attributeValue = 2131230791;
			
			public const int availableStockOnHandClearButton = 2131230792;
			
			public const int availableStockOnHandListView = 2131230793;
			
			public const int availableStockOnHandPickQuantityValue = 2131230794;
			
			public const int availableStockOnHandResponseLabel = 2131230795;
			
			public const int backgroundLayout = 2131230796;
			
			public const int barcodeEntry = 2131230797;
			
			public const int barcodeEntryBox = 2131230798;
			
			public const int barcodeLabel = 2131230799;
			
			public const int barcode_entry = 2131230800;
			
			public const int barcode_entry_mw = 2131230801;
			
			public const int batchLabel = 2131230802;
			
			public const int batchText = 2131230803;
			
			public const int batchValue = 2131230804;
			
			public const int bottom_separator = 2131230805;
			
			public const int boundFromField = 2131230806;
			
			public const int boundToField = 2131230807;
			
			public const int btnClear = 2131230808;
			
			public const int buttonAbout = 2131230809;
			
			public const int buttonArriveManifest = 2131230810;
			
			public const int buttonConsignmentBarcodeScan = 2131230811;
			
			public const int buttonDockConsignmentsReceipt = 2131230812;
			
			public const int buttonLoadManifest = 2131230813;
			
			public const int buttonLoadRunsheet = 2131230814;
			
			public const int buttonLocalArrivedFreight = 2131230815;
			
			public const int buttonTryLogin = 2131230816;
			
			public const int button_clear = 2131230817;
			
			public const int button_select_licence_plate_scan = 2131230818;
			
			public const int calendarButton = 2131230819;
			
			public const int cancelserialcaptureButton = 2131230820;
			
			public const int clearButton = 2131230821;
			
			public const int clearEntryButton = 2131230822;
			
			public const int clear_button = 2131230823;
			
			public const int clear_scan_data_btn = 2131230824;
			
			public const int cnDetailsLayout = 2131230825;
			
			public const int cnField = 2131230826;
			
			public const int cnFromLabel = 2131230827;
			
			public const int cnLabel = 2131230828;
			
			public const int cnLayout = 2131230829;
			
			public const int cnNoLabel = 2131230830;
			
			public const int cnRowContainer = 2131230831;
			
			public const int cnToLabel = 2131230832;
			
			public const int cnTotalQtyField = 2131230833;
			
			public const int cn_field = 2131230834;
			
			public const int cn_from_label = 2131230835;
			
			public const int cn_label = 2131230836;
			
			public const int cn_layout = 2131230837;
			
			public const int cn_to_label = 2131230838;
			
			public const int commaLabel = 2131230839;
			
			public const int commentsValue = 2131230840;
			
			public const int comshipRow_gtinLabel = 2131230841;
			
			public const int comshipRow_gtinValue = 2131230842;
			
			public const int comshipRow_ourReferenceValue = 2131230843;
			
			public const int comshipRow_ssccLabel = 2131230844;
			
			public const int comshipRow_ssccValue = 2131230845;
			
			public const int comshipRow_statusValue = 2131230846;
			
			public const int comshipRow_stockCatLabel = 2131230847;
			
			public const int comshipRow_stockCatValue = 2131230848;
			
			public const int confirmButton = 2131230849;
			
			public const int confirmedDocket = 2131230850;
			
			public const int confirmedMessageTextview = 2131230851;
			
			public const int connoteName = 2131230852;
			
			public const int consignmentDetailsLayout = 2131230853;
			
			public const int consignmentField = 2131230854;
			
			public const int containerFragment = 2131230855;
			
			public const int cube_value = 2131230856;
			
			public const int customer = 2131230857;
			
			public const int customerLabel = 2131230858;
			
			public const int customerText = 2131230859;
			
			public const int customer_label = 2131230860;
			
			public const int data_location = 2131230861;
			
			public const int data_product_code = 2131230862;
			
			public const int data_product_description = 2131230863;
			
			public const int dateLabel = 2131230864;
			
			public const int dateRequirementLabel = 2131230865;
			
			public const int dateRequirementValue = 2131230866;
			
			public const int dateValue = 2131230867;
			
			public const int decrementButton = 2131230868;
			
			public const int decrementQuantityButton = 2131230869;
			
			public const int description_value = 2131230870;
			
			public const int destinationLabel = 2131230871;
			
			public const int destinationText = 2131230872;
			
			public const int detailline_list = 2131230873;
			
			public const int detailsList = 2131230874;
			
			public const int dim_value = 2131230875;
			
			public const int dockLocationList = 2131230876;
			
			public const int dockLocationsLabel = 2131230877;
			
			public const int docketServiceListView = 2131230878;
			
			public const int docketTabsFragmentView = 2131230879;
			
			public const int docketTitleViewJob = 2131230880;
			
			public const int docket_search_button = 2131230881;
			
			public const int docketsearch_docketnumberLabel = 2131230882;
			
			public const int doneserialcaptureButton = 2131230883;
			
			public const int editTextLoginCode = 2131230884;
			
			public const int editTextLoginPin = 2131230885;
			
			public const int employeeText = 2131230886;
			
			public const int errorLayout = 2131230887;
			
			public const int expander_storageBin_locValue = 2131230888;
			
			public const int expander_storageBin_qty = 2131230889;
			
			public const int expiryDateLabel = 2131230890;
			
			public const int expiryDateText = 2131230891;
			
			public const int expiryLabel = 2131230892;
			
			public const int expiryValue = 2131230893;
			
			public const int finishedButton = 2131230894;
			
			public const int fleetCode = 2131230895;
			
			public const int fleetField = 2131230896;
			
			public const int fleetLabel = 2131230897;
			
			public const int form_title = 2131230898;
			
			public const int framingLayout = 2131230899;
			
			public const int freightProductGroupLabel = 2131230900;
			
			public const int freightProductGroupName = 2131230901;
			
			public const int freight_label_label = 2131230902;
			
			public const int freight_label_layout = 2131230903;
			
			public const int freight_label_value = 2131230904;
			
			public const int fromLocation = 2131230905;
			
			public const int fromTempEditText = 2131230906;
			
			public const int gs1128value_aicodeLabel = 2131230907;
			
			public const int gs1128value_descLabel = 2131230908;
			
			public const int gs1128value_valueLabel = 2131230909;
			
			public const int gtinLabel = 2131230910;
			
			public const int gtinText = 2131230911;
			
			public const int gtinValue = 2131230912;
			
			public const int handlingUOMValue = 2131230913;
			
			public const int handlingUnit = 2131230914;
			
			public const int handlingUnitLabel = 2131230915;
			
			public const int header = 2131230916;
			
			public const int header_text = 2131230917;
			
			public const int heading = 2131230918;
			
			public const int imageSiblingImage = 2131230919;
			
			public const int imageSiblingText = 2131230920;
			
			public const int incrementButton = 2131230921;
			
			public const int incrementQuantityButton = 2131230922;
			
			public const int instructions = 2131230923;
			
			public const int instructionsLayout = 2131230924;
			
			public const int instructionsPrompt = 2131230925;
			
			public const int inwardsLicensePlateValue = 2131230926;
			
			public const int inwardsProductCodeValue = 2131230927;
			
			public const int inwardsProductDescriptionValue = 2131230928;
			
			public const int inwardsSerialCaptureCancelButton = 2131230929;
			
			public const int inwardsSerialCaptureDoneButton = 2131230930;
			
			public const int inwardsSerialValue = 2131230931;
			
			public const int itemField = 2131230932;
			
			public const int itemFieldLabel = 2131230933;
			
			public const int itemLabel = 2131230934;
			
			public const int item_field = 2131230935;
			
			public const int item_label = 2131230936;
			
			public const int itemvalidation_itemsrow_linearlayout = 2131230937;
			
			public const int jobExpendableLocationsList = 2131230938;
			
			public const int label_location = 2131230939;
			
			public const int lblAccOwner = 2131230940;
			
			public const int licenceLabel = 2131230941;
			
			public const int licenceText = 2131230942;
			
			public const int license = 2131230943;
			
			public const int licenseLabel = 2131230944;
			
			public const int licenseValue = 2131230945;
			
			public const int linkCNTField = 2131230946;
			
			public const int linkCNTLabel = 2131230947;
			
			public const int list = 2131230948;
			
			public const int listLabel = 2131230949;
			
			public const int listSeparator = 2131230950;
			
			public const int listView = 2131230951;
			
			public const int list_select_licence_plate = 2131230952;
			
			public const int listitem_text = 2131230953;
			
			public const int listview = 2131230954;
			
			public const int lnlTrailerLoadTrailerNumber = 2131230955;
			
			public const int lnlTrailerLoadTrailers = 2131230956;
			
			public const int lnrListChildMissingItems_SenderAddress = 2131230957;
			
			public const int lnrListChild_MissingItems_LastDock = 2131230958;
			
			public const int lnrListChild_MissingItems_PalletNumber = 2131230959;
			
			public const int lnrListParent_MissingItems_ReceiverAddress = 2131230960;
			
			public const int lnrListParent_MissingItems_Sender = 2131230961;
			
			public const int loadField = 2131230962;
			
			public const int loadLabel = 2131230963;
			
			public const int loadRadio = 2131230964;
			
			public const int loadRowContainer = 2131230965;
			
			public const int loadTypeField = 2131230966;
			
			public const int locationLPList = 2131230967;
			
			public const int locationLabel = 2131230968;
			
			public const int locationLockCheckBox = 2131230969;
			
			public const int locationLockClearButton = 2131230970;
			
			public const int locationValue = 2131230971;
			
			public const int lockedLocation = 2131230972;
			
			public const int login_menu_opt_about = 2131230973;
			
			public const int lpnQtyField = 2131230974;
			
			public const int lppr_add = 2131230975;
			
			public const int lppr_del = 2131230976;
			
			public const int lppr_from_temp = 2131230977;
			
			public const int lppr_heading = 2131230978;
			
			public const int lppr_to_temp = 2131230979;
			
			public const int lvConsignments = 2131230980;
			
			public const int main_menu_lv = 2131230981;
			
			public const int manifestDate = 2131230982;
			
			public const int manifestDescription = 2131230983;
			
			public const int manifestFleet = 2131230984;
			
			public const int manifestTrailers = 2131230985;
			
			public const int measuredLabel = 2131230986;
			
			public const int measuredUOMValue = 2131230987;
			
			public const int nextConsignmentButton = 2131230988;
			
			public const int noConnectionLabel = 2131230989;
			
			public const int originQuantityLabel = 2131230990;
			
			public const int originQuantityValue = 2131230991;
			
			public const int originRemainingQuantityLabel = 2131230992;
			
			public const int originRemainingQuantityValue = 2131230993;
			
			public const int originalLocationLabel = 2131230994;
			
			public const int originalLocationText = 2131230995;
			
			public const int packintobox_productcodesTextLabel = 2131230996;
			
			public const int packintobox_productscannedLicenseplate = 2131230997;
			
			public const int packintobox_productscannedserial = 2131230998;
			
			public const int pageTitle = 2131230999;
			
			public const int pallet_space_value = 2131231000;
			
			public const int pickExpander_productValue = 2131231190;
			
			public const int pickJobs = 2131231002;
			
			public const int pickPutQuantityField = 2131231003;
			
			public const int pickPutUomText = 2131231004;
			
			public const int pickRadioButton = 2131231005;
			
			public const int pick_dockets_LabelValue = 2131231006;
			
			public const int pickputUOMValueEditText = 2131231007;
			
			public const int prefLocationLabel = 2131231008;
			
			public const int prefLocationText = 2131231009;
			
			public const int product = 2131231010;
			
			public const int productCode = 2131231011;
			
			public const int productCodeText = 2131231012;
			
			public const int productCodeTextView = 2131231013;
			
			public const int productCode_Text = 2131231014;
			
			public const int productDescText = 2131231015;
			
			public const int productDescription = 2131231016;
			
			public const int productDescription_Text = 2131231017;
			
			public const int productGTIN_Label = 2131231018;
			
			public const int productGTIN_Text = 2131231019;
			
			public const int productInfo = 2131231020;
			
			public const int productLabel = 2131231021;
			
			public const int productLocLabel = 2131231022;
			
			public const int productLocValue = 2131231023;
			
			public const int productRow_batchLabel = 2131231024;
			
			public const int productRow_batchValue = 2131231025;
			
			public const int productRow_pickInstructionsLabel = 2131231026;
			
			public const int productRow_pickInstructionsValue = 2131231027;
			
			public const int productRow_productAttributeLabel = 2131231028;
			
			public const int productRow_productAttributeValue = 2131231029;
			
			public const int productRow_productUNCodeLabel = 2131231030;
			
			public const int productRow_productUNCodeValue = 2131231031;
			
			public const int productRow_quarantinedIcon = 2131231032;
			
			public const int productValue = 2131231033;
			
			public const int product_header_value = 2131231034;
			
			public const int product_reading_listview = 2131231035;
			
			public const int putRadioButton = 2131231036;
			
			public const int putdocketdetailchild_batchLabel = 2131231037;
			
			public const int putdocketdetailchild_batchLabelValue = 2131231038;
			
			public const int putdocketdetailchild_grnprodLabel = 2131231039;
			
			public const int putdocketdetailchild_grnprodLabelValue = 2131231040;
			
			public const int putdocketdetailchild_gtinLabel = 2131231041;
			
			public const int putdocketdetailchild_gtinLabelValue = 2131231042;
			
			public const int putdocketdetailchild_lpLabelValue = 2131231043;
			
			public const int putdocketdetailchild_preferredlocLabel = 2131231044;
			
			public const int putdocketdetailchild_preferredlocLabelValue = 2131231045;
			
			public const int putdocketdetailchild_qtyLabelValue = 2131231046;
			
			public const int putdocketdetailchild_serialLabel = 2131231047;
			
			public const int putdocketdetailchild_serialLabelValue = 2131231048;
			
			public const int putdocketdetailchild_ssccLabel = 2131231049;
			
			public const int putdocketdetailchild_ssccLabelValue = 2131231050;
			
			public const int putdocketdetailparent_allocationdescLabel = 2131231051;
			
			public const int qtyValue = 2131231052;
			
			public const int qty_value = 2131231053;
			
			public const int quantityDecrementButton = 2131231054;
			
			public const int quantityIncrementButton = 2131231055;
			
			public const int quantityLabel = 2131231056;
			
			public const int quantityText = 2131231057;
			
			public const int quantityToRelocateEntry = 2131231058;
			
			public const int quantityToRelocateLabel = 2131231059;
			
			public const int quantityValue = 2131231060;
			
			public const int quarantinedIcon = 2131231061;
			
			public const int queryResults = 2131231062;
			
			public const int queryStatusLbl = 2131231063;
			
			public const int radioGroup = 2131231064;
			
			public const int radioHandUnload = 2131231065;
			
			public const int receivedItemsList = 2131231066;
			
			public const int receiverAddress = 2131231067;
			
			public const int receiverAddressField = 2131231068;
			
			public const int receiverName = 2131231069;
			
			public const int receiverNameField = 2131231070;
			
			public const int receiver_address = 2131231071;
			
			public const int receiver_name = 2131231072;
			
			public const int receiver_value = 2131231073;
			
			public const int relocate_button = 2131231074;
			
			public const int relocatedQuantityLabel = 2131231075;
			
			public const int relocatedQuantityValue = 2131231076;
			
			public const int remainingQuantityValue = 2131231077;
			
			public const int removeRadio = 2131231078;
			
			public const int replenishmentLicensePlate = 2131231079;
			
			public const int replenishment_job_available_stock_license_value = 2131231080;
			
			public const int replenishment_job_available_stock_location_value = 2131231081;
			
			public const int replenishment_job_available_stock_quantity_value = 2131231082;
			
			public const int replenishment_job_list_jobs = 2131231083;
			
			public const int replenishment_job_location_value = 2131231084;
			
			public const int replenishment_job_number = 2131231085;
			
			public const int replenishment_job_product_text = 2131231086;
			
			public const int reservedLabel = 2131231087;
			
			public const int reservedValue = 2131231088;
			
			public const int responseImage = 2131231089;
			
			public const int responseImageView = 2131231090;
			
			public const int responseText = 2131231091;
			
			public const int responseTextView = 2131231092;
			
			public const int response_image = 2131231093;
			
			public const int response_imageview = 2131231094;
			
			public const int response_keyword_textview = 2131231095;
			
			public const int response_text = 2131231096;
			
			public const int runsheetNumber = 2131231097;
			
			public const int runsheetScanTabsContainer = 2131231098;
			
			public const int scanButton = 2131231099;
			
			public const int scanEntry = 2131231100;
			
			public const int scanResponseImage = 2131231101;
			
			public const int scanResponseText = 2131231102;
			
			public const int scannedItemsTitle = 2131231103;
			
			public const int scannedQuantityValue = 2131231104;
			
			public const int scannedSSCCLabel = 2131231105;
			
			public const int scannedSSCCText = 2131231106;
			
			public const int scannerMessage = 2131231107;
			
			public const int scrollContainer = 2131231108;
			
			public const int scrollView = 2131231109;
			
			public const int searchButton = 2131231110;
			
			public const int searchDateText = 2131231111;
			
			public const int searchList = 2131231112;
			
			public const int searchlist = 2131231113;
			
			public const int select_licence_plate_header = 2131231114;
			
			public const int select_licence_plate_separator_top = 2131231115;
			
			public const int selectedLocationField = 2131231116;
			
			public const int senderAddress = 2131231117;
			
			public const int senderAddressField = 2131231118;
			
			public const int senderName = 2131231119;
			
			public const int senderNameField = 2131231120;
			
			public const int sender_address = 2131231121;
			
			public const int sender_name = 2131231122;
			
			public const int separatorTop = 2131231123;
			
			public const int separator_top = 2131231124;
			
			public const int serialCountTextView = 2131231125;
			
			public const int serialLabel = 2131231126;
			
			public const int serialListView = 2131231127;
			
			public const int serialText = 2131231128;
			
			public const int serialValue = 2131231129;
			
			public const int sliding_tabs = 2131231130;
			
			public const int sourceAvailableQuantity = 2131231131;
			
			public const int sourceLicensePlate = 2131231132;
			
			public const int sourceSuggestedQuantity = 2131231133;
			
			public const int spacer2 = 2131231134;
			
			public const int sscc = 2131231135;
			
			public const int ssccLabel = 2131231136;
			
			public const int ssccText = 2131231137;
			
			public const int ssccValue = 2131231138;
			
			public const int stockTakeJobListView = 2131231139;
			
			public const int store_select_response_image = 2131231140;
			
			public const int store_select_response_text = 2131231141;
			
			public const int tempButton = 2131231142;
			
			public const int tempList = 2131231143;
			
			public const int temperatureDoneButton = 2131231144;
			
			public const int textView7 = 2131231145;
			
			public const int textViewTitle = 2131231146;
			
			public const int titleTextview = 2131231147;
			
			public const int toLabel = 2131231148;
			
			public const int toLocation = 2131231149;
			
			public const int toTempEditText = 2131231150;
			
			public const int toolBarHome = 2131231151;
			
			public const int toolbar = 2131231152;
			
			public const int top_separator = 2131231153;
			
			public const int totalQtyField = 2131231154;
			
			public const int totalQtyLabel = 2131231155;
			
			public const int total_qty_field = 2131231156;
			
			public const int trailerLoadDate = 2131231157;
			
			public const int trailerLoadFromField = 2131231158;
			
			public const int trailerLoadName = 2131231159;
			
			public const int trailerLoadNameLayout = 2131231160;
			
			public const int trailerLoadScanTabsContainer = 2131231161;
			
			public const int trailerLoadToField = 2131231162;
			
			public const int trailerLoadTrailer1 = 2131231163;
			
			public const int trailerLoadTrailer2 = 2131231164;
			
			public const int trailerLoadTrailerSetPoint1 = 2131231165;
			
			public const int trailerLoadTrailerSetPoint2 = 2131231166;
			
			public const int trailerLoadTrailersLayout = 2131231167;
			
			public const int trailer_load_list_heading_tv = 2131231168;
			
			public const int trailersField = 2131231169;
			
			public const int trailersLabel = 2131231170;
			
			public const int tv_item = 2131231171;
			
			public const int tv_itemLabel = 2131231172;
			
			public const int tv_itemToAccount = 2131231173;
			
			public const int tv_itemToAddress = 2131231174;
			
			public const int txtAccOwner = 2131231175;
			
			public const int txtAllocation = 2131231176;
			
			public const int txtBatchValue = 2131231177;
			
			public const int txtFleetCode = 2131231178;
			
			public const int txtJobNumber = 2131231179;
			
			public const int txtLicensePlateValue = 2131231180;
			
			public const int txtListChild_MissingItems = 2131231181;
			
			public const int txtListChild_MissingItems_LastDock = 2131231182;
			
			public const int txtListChild_MissingItems_PalletNumber = 2131231183;
			
			public const int txtListChild_MissingItems_ProductName = 2131231184;
			
			public const int txtListParent_MissingItems_ConsignmentNumber = 2131231185;
			
			public const int txtListParent_MissingItems_MatchedMissingCount = 2131231186;
			
			public const int txtListParent_MissingItems_ReceiverAddress = 2131231187;
			
			public const int txtListParent_MissingItems_SenderAddress = 2131231188;
			
			public const int txtLocationCount = 2131231189;
			
			public const int txtLocationLabel = 2131231001;
			
			public const int txtLocationValue = 2131231191;
			
			public const int txtManifestLabel = 2131231192;
			
			public const int txtManifestNumber = 2131231193;
			
			public const int txtProduct = 2131231194;
			
			public const int txtProductAttributeLabel = 2131231195;
			
			public const int txtProductAttributeValue = 2131231196;
			
			public const int txtProductExpiryLabel = 2131231197;
			
			public const int txtProductExpiryValue = 2131231198;
			
			public const int txtProductUNCodeLabel = 2131231199;
			
			public const int txtProductUNCodeValue = 2131231200;
			
			public const int txtPutInstructionsLabel = 2131231201;
			
			public const int txtPutInstructionsValue = 2131231202;
			
			public const int txtQuantity = 2131231203;
			
			public const int txtRego = 2131231204;
			
			public const int txtRegoLabel = 2131231205;
			
			public const int txtReservedLabel = 2131231206;
			
			public const int txtReservedValue = 2131231207;
			
			public const int txtSSCCValue = 2131231208;
			
			public const int txtSerialValue = 2131231209;
			
			public const int txtStocktakeRowName = 2131231210;
			
			public const int txtTLTrailer1SetPoint = 2131231211;
			
			public const int txtTLTrailer2SetPoint = 2131231212;
			
			public const int txtTrailerLoadDate = 2131231213;
			
			public const int txtTrailerLoadDepartArriveLabel = 2131231214;
			
			public const int txtTrailerLoadDepartArriveValue = 2131231215;
			
			public const int txtTrailerLoadLabel = 2131231216;
			
			public const int txtTrailerLoadNumber = 2131231217;
			
			public const int txtTrailerLoadTrailer1 = 2131231218;
			
			public const int txtTrailerLoadTrailer2 = 2131231219;
			
			public const int txtTrailerLoadTrailerNumber = 2131231220;
			
			public const int txtTrailers = 2131231221;
			
			public const int txtTrailersLabel = 2131231222;
			
			public const int txt_RetrievalLine_job_type = 2131231223;
			
			public const int txt_RetrievalLine_vehicle = 2131231224;
			
			public const int uncoveredRadioButton = 2131231225;
			
			public const int userAllocatedLabel = 2131231226;
			
			public const int versionSummaryText = 2131231227;
			
			public const int viewpager = 2131231228;
			
			public const int weight_value = 2131231229;
			
			public const int binStockList = 2131231230;
			
			public const int consolidationValue = 2131231231;
			
			public const int stockCountValue = 2131231232;
			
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
			
			public const int About = 2131427356;
			
			public const int ApplyLicensePlatesLayout = 2131427357;
			
			public const int licenseplate_detailline_query = 2131427358;
			
			public const int BarcodeEntry = 2131427359;
			
			public const int BarcodeEntryClearBtn = 2131427360;
			
			public const int dockLocationsLayout = 2131427361;
			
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
			
			public const int DetailLineList_Entry = 2131427376;
			
			public const int docketsearch = 2131427377;
			
			public const int row_docketsearch = 2131427378;
			
			public const int DocketServiceCharge = 2131427379;
			
			public const int DocketServiceChargeEntryCard = 2131427380;
			
			public const int dock_take = 2131427381;
			
			public const int SoftwareUpdate = 2131427382;
			
			public const int employee_login = 2131427383;
			
			public const int ExpandableScannedConsignmentRow = 2131427384;
			
			public const int ExpandableScannedItemRow = 2131427385;
			
			public const int fragment_menu_freight = 2131427386;
			
			public const int FullScreenMenuLayout = 2131427387;
			
			public const int pick_dockets_listitem = 2131427388;
			
			public const int GroupPickList = 2131427389;
			
			public const int row_gs1128value = 2131427390;
			
			public const int gs_1128Scan = 2131427391;
			
			public const int headerdrawerlayout = 2131427392;
			
			public const int HomeFragment = 2131427393;
			
			public const int activity_home = 2131427394;
			
			public const int homeMenuLayout = 2131427395;
			
			public const int InstructionsLayout = 2131427396;
			
			public const int Receiving_MarkIn_SerialCapture_InwardsSerialCapture = 2131427397;
			
			public const int JobDetailChildRow = 2131427398;
			
			public const int JobDetailParentRow = 2131427399;
			
			public const int JobTabsLayout = 2131427400;
			
			public const int LabelScanLayout = 2131427401;
			
			public const int license_plate = 2131427402;
			
			public const int LicensePlateList_Entry = 2131427403;
			
			public const int licenseplate_consignment_list = 2131427404;
			
			public const int local_arrived = 2131427405;
			
			public const int Common_Dispatch_Location = 2131427406;
			
			public const int main_menu_layout = 2131427407;
			
			public const int ManifestListView = 2131427408;
			
			public const int ManifestScanItemLayout = 2131427409;
			
			public const int activity_manifestscan = 2131427410;
			
			public const int manifest_list_row = 2131427411;
			
			public const int main_menu_item = 2131427412;
			
			public const int main_menu_header_item = 2131427413;
			
			public const int MissingItems = 2131427414;
			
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
			
			public const int fragment_menu_other = 2131427432;
			
			public const int OutwardsSerialCaptureListLayout = 2131427433;
			
			public const int picking_search_activity = 2131427434;
			
			public const int activity_pickdockettabbed = 2131427435;
			
			public const int activity_scan_gtin = 2131427436;
			
			public const int PickItemsLayout = 2131427437;
			
			public const int PickLocation = 2131427438;
			
			public const int ExpanderGroup = 2131427439;
			
			public const int PickExpanderChild = 2131427440;
			
			public const int ProductQueryLayout = 2131427441;
			
			public const int ProductReadingListView_Entry = 2131427442;
			
			public const int row_pickproductserial = 2131427443;
			
			public const int row_putdocketdetailchild = 2131427444;
			
			public const int row_putdocketdetailparent = 2131427445;
			
			public const int activity_putdocketitems = 2131427446;
			
			public const int activity_put_docket = 2131427447;
			
			public const int activity_putdockettabbed = 2131427448;
			
			public const int PutDocketTabsLayout = 2131427449;
			
			public const int ExpandableListItem_PutProductChild = 2131427450;
			
			public const int ExpandableListItem_PutProductGroup = 2131427451;
			
			public const int RecordTemperatureLayout = 2131427452;
			
			public const int activity_relocate = 2131427453;
			
			public const int activity_relocate_location = 2131427454;
			
			public const int activity_relocatetabbed = 2131427455;
			
			public const int replenishment_job_available_stock_item = 2131427456;
			
			public const int ReplenishmentJob = 2131427457;
			
			public const int text_group = 2131427458;
			
			public const int replenishment_job_item = 2131427459;
			
			public const int activity_replenishment_jobs_list = 2131427460;
			
			public const int runsheetscanitemactivity = 2131427461;
			
			public const int RunsheetScanLayout = 2131427462;
			
			public const int RunsheetSelectLayout = 2131427463;
			
			public const int Retrieval_JobTypeSelector = 2131427464;
			
			public const int ScanButton = 2131427465;
			
			public const int ScanQueryDialogLayout = 2131427466;
			
			public const int select_dialog_item_material = 2131427467;
			
			public const int select_dialog_multichoice_material = 2131427468;
			
			public const int select_dialog_singlechoice_material = 2131427469;
			
			public const int SelectAvailableStockLayout = 2131427470;
			
			public const int SelectAvailableStockRowLayout = 2131427471;
			
			public const int activity_select_licence_plate = 2131427472;
			
			public const int Select_StockAdjustment_LicensePlate = 2131427473;
			
			public const int splashscreen = 2131427474;
			
			public const int stocktake_job = 2131427475;
			
			public const int StockTakeRowView = 2131427476;
			
			public const int StocktakeJobsListLayout = 2131427477;
			
			public const int StockTakeLayout = 2131427478;
			
			public const int StocktakeLocationRowView = 2131427479;
			
			public const int StorageBinLayout = 2131427480;
			
			public const int support_simple_spinner_dropdown_item = 2131427481;
			
			public const int activity_tablayout = 2131427482;
			
			public const int TabsLayout = 2131427483;
			
			public const int trailer_load_list_layout = 2131427484;
			
			public const int TrailerLoadMissingItemsLayout = 2131427485;
			
			public const int TrailerLoadScanItem = 2131427486;
			
			public const int TrailerLoadScanLayout = 2131427487;
			
			public const int trailer_load_manifest_list_row = 2131427488;
			
			public const int fragment_menu_warehouse = 2131427489;
			
			public const int zxingscanneractivitylayout = 2131427490;
			
			public const int zxingscannerfragmentlayout = 2131427491;
			
			public const int AdhocReplenishmentActivity = 2131427492;
			
			public const int AvailableStockItem = 2131427493;
			
			public const int BinStockExpandableChild = 2131427494;
			
			public const int BinStockExpandableProduct = 2131427495;
			
			public const int DockedTabsLayout = 2131427496;
			
			public const int ExpandableListChild_MissingItems = 2131427497;
			
			public const int ExpandableListParent_MissingItems = 2131427498;
			
			public const int ReplenishmentJobSourceActivity = 2131427499;
			
			public const int ReplenishmentJobSourceRow = 2131427500;
			
			public const int availablestockonhand = 2131427501;
			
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
			
			public const int menu_employee_login = 2131492866;
			
			public const int LabelScanMenu = 2131492867;
			
			public const int login_view_menu = 2131492868;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public partial class Mipmap
		{
			
			public const int error_icon = 2131689472;
			
			public const int ic_cross_24 = 2131689473;
			
			public const int ic_tick_24 = 2131689474;
			
			public const int success_icon = 2131689475;
			
			static Mipmap()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Mipmap()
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
			
			public const int Beep2 = 2131558405;
			
			public const int Beep3 = 2131558406;
			
			public const int Error = 2131558407;
			
			public const int Failure02 = 2131558408;
			
			public const int SmartSCAN1902_Notify_Completed_26509__soundbible_com__1_ = 2131558409;
			
			public const int SmartSCAN1902_Notify_Error_24291__soundbible_com__1_ = 2131558410;
			
			public const int SmartSCAN1902_Notify_Ok_27292__soundbible_com__1_ = 2131558411;
			
			public const int Success01 = 2131558412;
			
			public const int alert_waterfill_5 = 2131558413;
			
			public const int beep = 2131558414;
			
			public const int beep47_short_temp_error = 2131558415;
			
			public const int beep_failed = 2131558416;
			
			public const int beep_failure = 2131558417;
			
			public const int beep_success = 2131558418;
			
			public const int beepbeepbeep = 2131558419;
			
			public const int completed = 2131558420;
			
			public const int err_tone_hi_lo = 2131558421;
			
			public const int error = 2131558422;
			
			public const int error01 = 2131558423;
			
			public const int error_01 = 2131558424;
			
			public const int error_drop = 2131558425;
			
			public const int error_tone = 2131558426;
			
			public const int errorsound = 2131558427;
			
			public const int errortone = 2131558428;
			
			public const int exclam = 2131558429;
			
			public const int failure_tone = 2131558430;
			
			public const int good_tone = 2131558431;
			
			public const int loadunsuccesful = 2131558432;
			
			public const int negative_beep = 2131558433;
			
			public const int pickok = 2131558434;
			
			public const int plucky = 2131558435;
			
			public const int scannerfailure = 2131558436;
			
			public const int scannersuccess = 2131558437;
			
			public const int success = 2131558438;
			
			public const int tone6 = 2131558439;
			
			public const int tone7 = 2131558440;
			
			public const int warning_beep = 2131558441;
			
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
		public partial class Transition
		{
			
			public const int animate_activity_finish = 2131755008;
			
			public const int animate_activity_start = 2131755009;
			
			static Transition()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Transition()
			{
			}
		}
	}
}
#pragma warning restore 1591
