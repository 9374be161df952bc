/*
 * Sends the handheld scanner's requests to its back-end web API and turns the JSON replies into
 * transfer objects. Most calls follow one path. They take a named HttpClient from the factory with
 * a Basic Authorization header, serialise a message body from GenerateMessageBody or
 * GeneratePUDMessageBody, and send it, mostly as PUT, to a relative endpoint template filled by
 * string.Format. The elapsed time goes to the network log and the status to LastResponseCode and
 * LastResponseReason. On success the body is deserialised; otherwise the call returns null, false
 * or an empty string. Several calls choose an endpoint by the server API version stored in
 * Database.Instance, and some then post the measured round-trip time as a performance record. The
 * update download streams into a caller's file stream while raising progress events, and a shared
 * static flag lets StopDownload end it early.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using VELVATRO.DTO;
using VELVATRO.DTO.SmartSCAN;
using VELVATRO.DTO.SmartSCAN.Freight;
using VELVATRO.DTO.SmartSCAN.WMS;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using SmartSCAN.Activities.DTClasses;
using SmartSCAN.Misc;
using static SmartSCAN.HelperFunctions;
using DebugLogWriter = SmartSCAN.DebugLogWriter;

namespace SmartSCAN
{
    /// <summary>
    /// Each instance keeps the status of its own last recorded response. The static helpers
    /// (logout, product readings, exception logs) build a private instance, so their outcomes never
    /// show up in an instance the caller holds.
    /// </summary>
    public class RestServiceFunctions
    {
        #region Class Variables & Properties

        /// <summary>
        /// Overwritten by each request method that records it, so it describes the latest such call
        /// made through this instance. The performance, information, debug and error log posts,
        /// logout, download, zipped-log and settings calls leave it untouched. Read it right after
        /// awaiting the call, since overlapping calls on one instance write the same field.
        /// </summary>
        public HttpStatusCode LastResponseCode;
        /// <summary>
        /// Holds the reason phrase of the same response. It is empty after construction until the
        /// first recorded call.
        /// </summary>
        public string LastResponseReason;
        private static string _authToken = "";
        /// <summary>
        /// Used only for the queryDate parameter of the docket list query. It gives a local
        /// wall-clock timestamp with a literal T, no fractional seconds and no offset.
        /// </summary>
        private const string _dateFormat = "yyyy-MM-ddTHH:mm:ss";

        /// <summary>
        /// Static, so every instance shares it. ReadStreamWriteStreamBytes sets it true when
        /// copying begins and checks it after each chunk, and StopDownload clears it to end a
        /// download running on any instance.
        /// </summary>
        private static bool _continueDownload = false;
        /// <summary>
        /// The download events start with an empty delegate so they can be raised with no
        /// subscribers. DownloadStarted carries the total byte count, PercentageDownloaded a
        /// whole-number percentage, and DownloadFinished fires only after a complete copy.
        /// </summary>
        public event EventHandler<long> DownloadStarted = delegate { };
        public event EventHandler<long> PercentageDownloaded = delegate { };
        public event EventHandler DownloadFinished = delegate { };

        /// <summary>
        /// Names passed to IHttpClientFactory.CreateClient. The relative endpoints below need a
        /// base address this class never sets for DEVICE_API, so it comes with that named client;
        /// TEST_API clients get theirs per call in CreateTestClient.
        /// </summary>
        public const string DEVICE_API = "DeviceApi";
        public const string TEST_API = "TestApi";
        /// <summary>
        /// Set once in the constructor; every request method then asks it for a fresh client.
        /// </summary>
        private IHttpClientFactory _httpClientFactory;

        #region API URLs -- using api/SmartScan
        
        #region Consignments
        
        /// <summary>
        /// The endpoint templates are relative paths resolved against the client's base address.
        /// Each {n} is filled by string.Format in the method that uses it, so the argument order
        /// there must match the placeholder numbers here.
        /// </summary>
        private const string _SCAN_QUERY = "api/SmartSCAN/QueryScan?barcode={0}";
        #endregion

        #region Docket lists
        
        /// <summary>
        /// {0} takes a DocketType, which string.Format writes by enum name, and {1} the query date
        /// already formatted with _dateFormat.
        /// </summary>
        private const string _DOCKET_LIST_QUERY2 = "api/SmartSCAN/QueryDocketList2?type={0}&queryDate={1}";
        private const string _CHECK_WMS_LOCATION_NAME = "api/SmartSCAN/WmsLocationName?license={0}";
        #endregion

        #region StockTake
        /// <summary>
        /// Has no query string of its own. QueryStockTakeJobs2Async appends one when sending, while
        /// the network log shows only this bare path.
        /// </summary>
        private const string _QUERY_STOCKTAKE_JOBS2 = "api/SmartSCAN/StockTake/QueryJobs2";
        private const string _STOCKTAKE_COMPLETE_LOCATION = "api/SmartSCAN/StockTake/CompleteLocation";
        /// <summary>
        /// The stocktakeJobId parameter is appended by string interpolation in
        /// QueryStocktakeLocationsAsync rather than through a placeholder.
        /// </summary>
        private const string _STOCKTAKE_QUERY_LOCATIONS = "api/SmartSCAN/StockTake/QueryLocations";
        #endregion

        #region Pick Dockets
        private const string _QUERY_PICK_DOCKET = "api/SmartSCAN/PickDockets/GetDocket?docketNumber={0}";
        private const string _PARSE_PRIRATRA_SERIAL = "api/SmartSCAN/PickDockets/ParsePriratraSerial?barcode={0}&docketID={1}";
        #endregion

        #region Put Dockets
        private const string _QUERY_PUT_DOCKET = "api/SmartSCAN/PutDockets/GetDocket?docketNumber={0}";
        private const string _PUT_LICENSE_QUERY = "api/SmartSCAN/PutDockets/QueryLicensePlate";
        private const string _PUT_QUERY_GS1 = "api/SmartSCAN/PutDockets/QueryGSOne";
        #endregion

        #region Consignment
        /// <summary>
        /// {3} is filled with the app's version name, so the version travels in the query string
        /// alongside code, pin and scan.
        /// </summary>
        private const string _LOGIN_QUERY = "api/Login/SmartSCANLogin?code={0}&pin={1}&scan={2}&sVer={3}";
        /// <summary>
        /// {2} receives -1 when no package id is given; see CheckDepotArrived.
        /// </summary>
        private const string _CHECK_DEPOT_ARRIVED = "api/SmartSCAN/Freight/CheckDepotArrived?consignmentId={0}&itemNumber={1}&packageId={2}";
        #endregion

        #region FreightScan URLs -- using api/Freightscan
        
        #region DockTake / Search

        private const string _DOCK_TAKE_SCAN = "api/SmartSCAN/Freight/DockTake?fBarcode={0}&dBarcode={1}";
        private const string _CONNOTE_SEARCH_URL = "api/SmartSCAN/Freight/ConnoteSearch?connote={0}";
        #endregion

        #region DestinationScan

        private const string _QUERY_CONSIGNMENT_SCAN = "api/SmartSCAN/Freight/QueryItemLabel?barcode={0}";
        private const string _QUERY_LINK_CONSIGNMENT = "api/SmartSCAN/Freight/QueryLinkCons?cons={0}&lpn={1}";
        private const string _CONSIGNMENT_DESTINATION_SCAN = "api/SmartSCAN/Freight/ItemDestinationScan";
        private const string _QUERY_CONSIGNMENT_NUMBER = "api/SmartSCAN/Freight/QueryConNo?number={0}";
        #endregion

        #region ProductReadings
        private const string _QUERY_CONSGINMENT_DETAIL_LINES = "api/SmartSCAN/Freight/QueryConsignmentDetailLines?consignmentNo={0}";
        private const string _REQUEST_LICENSE_PLATES = "api/DataLists/LicensePlates?consignmentDetailID={0}&addedFromSplitID={1}";
        private const string _REQUEST_LICENSE_PLATE_PRODUCT_READINGS = "api/DataLists/LicensePlateProductReadings?barcode={0}";
        private const string _VALIDATE_LPN_URL = "api/Freightscan/ValidateLPN?LPNNo={0}";
        /// <summary>
        /// Six placeholders in the same order as SaveLicensePlateAndProductReadings' parameters. A
        /// null addedFromSplitID leaves {5} empty.
        /// </summary>
        private const string _SAVE_LICENSE_PLATE_AND_PRODUCT_READINGS = "api/FleetAllocatedJobs/ProcessProductReadingPacket?consignmentID={0}&consignmentNo={1}&consignmentDetailID={2}&barcode={3}&palletNumber={4}&addedFromSplitID={5}";
        private const string _DELETE_PRODUCT_READING = "api/FleetAllocatedJobs/DeleteProductReading?productReadingID={0}";
        private const string _DELETE_LICENSE_PLATE_AND_PRODUCT_READINGS = "api/FleetAllocatedJobs/DeleteLicensePlate?barcode={0}";
        private const string _LINK_LICENSE = "api/SmartSCAN/Freight/LinkLicence";

        #endregion

        #region Local consignment handling

        private const string _LOCAL_ARRIVED_SCAN = "api/SmartSCAN/Freight/Local/Arrived";
        private const string _QUERY_LOCAL_RUNSHEETS = "api/SmartSCAN/Freight/Local/Runsheets";
        private const string _QUERY_LOCAL_RUNSHEETS2 = "api/SmartSCAN/Freight/Local/Runsheets2";

        #endregion

        #region Linehaul consignment handling

        /// <summary>
        /// {0} here and in the trailer load template takes a bool, which string.Format writes as
        /// True or False.
        /// </summary>
        private const string _QUERY_MANIFESTS = "api/SmartSCAN/Freight/Linehaul/Manifests?departing={0}";
        private const string _QUERY_TRAILERLOADS = "api/SmartSCAN/Freight/Linehaul/TrailerLoads?departing={0}";
        private const string _ARRIVED_MANIFEST_ITEM_SCAN = "api/SmartSCAN/Freight/Linehaul/ArrivedManifestScan";
        private const string _RUNSHEET_ITEM_SCAN = "api/SmartSCAN/Freight/Local/RunsheetScan";
        /// <summary>
        /// {2} takes a ManifestScanType, written by its enum name.
        /// </summary>
        private const string _QUERY_MISSING_ITEMS = "api/SmartSCAN/Freight/QueryMissingItems?loadID={0}&loadNo={1}&type={2}";
        /// <summary>
        /// The plain and 2 variants receive the same body. The public DepartingManifestScanAsync
        /// picks one by server API version.
        /// </summary>
        private const string _DEPARTING_MANIFEST_SCAN = "api/SmartSCAN/Freight/Linehaul/DepartingManifest";
        private const string _DEPARTING_MANIFEST_SCAN2 = "api/SmartSCAN/Freight/Linehaul/DepartingManifest2";
        private const string _DEPARTING_TRAILER_LOAD_SCAN = "api/SmartSCAN/Freight/Linehaul/DepartingTrailerLoad";

        #endregion


        #endregion

        #region SSAdmin URLs -- using api/SmartScan

        /// <summary>
        /// {0} receives fromIdle as True or False.
        /// </summary>
        private const string _LOGOUT_URL = "api/SmartSCAN/Logout?idle={0}";

        #endregion

        #region Freightscan URLs -- using api/Interfaces
        /// <summary>
        /// Both save templates share the same placeholder layout. SaveProductReadings can therefore
        /// format whichever one the server version calls for with the same two arguments.
        /// </summary>
        private const string _SAVE_PRODUCT_READINGS = "api/SmartSCAN/Freight/SaveProductReadings?barcodedPackageID={0}&takenAt={1}";
        private const string _SAVE_BARCODED_PACKACE_PRODUCT_READINGS = "api/SmartSCAN/Freight/SaveBarcodedPackageProductReadings?barcodedPackageID={0}&takenAt={1}";
        #endregion

        #region Log Application Exception URL -- using api/SmartSCAN
        /// <summary>
        /// {0} takes the exception text and places it into the query string as given.
        /// </summary>
        private const string _LOG_APP_EXCEPTION_STRING_URL = "api/SmartSCAN/LogStringException?e={0}";

        private const string _LOG_APP_EXCEPTION_URL = "api/SmartSCAN/LogException";

        #endregion

        #region Device Updates -- using api/SmartScan
        /// <summary>
        /// DownloadUpdate joins this path to the client's base address by string concatenation, not
        /// by relative URI resolution.
        /// </summary>
        private const string _DOWNLOAD_UPDATE_URL = "api/SmartSCAN/DownloadUpdate";
        #endregion

        #region Log Files upload -- using api/ZippedLogFiles
        /// <summary>
        /// Sent with the stored client secret rather than a user token; see SendZippedLogFiles.
        /// </summary>
        private const string _ZIPPED_LOG_FILE_URL = "api/ZippedLogFiles/SmartSCANZip";
        #endregion
        #endregion

        #endregion

        #region Base Client Functions
        public RestServiceFunctions()
        {
            // The factory comes from Startup. Clients are created per request from it, not held by
            // the instance.
            _httpClientFactory = Startup.GetHttpClientFactory();
            // Starts the status pair at the 100 placeholder rather than the enum default of 0.
            this.ClearLastResponse();
        }

        /// <summary>
        /// Each call gets a new client and sets the Authorization header on that instance's
        /// defaults only. With useClientSecretAuth the stored client secret is sent; otherwise the
        /// logged-in user's token is.
        /// </summary>
        private HttpClient CreateBaseClient(bool useClientSecretAuth = false)
        {
            HttpClient client = _httpClientFactory.CreateClient(DEVICE_API);
            this.AddSecurityHeaders(client, Database.Instance.ClientSecretAuth, useClientSecretAuth);

            return client;
        }


        /// <summary>
        /// The base address is set on the new client before any request is made with it.
        /// GetSettingsAsync is the only caller, and its URL and token come from arguments rather
        /// than Database.
        /// </summary>
        private HttpClient CreateTestClient(string destinationURL)
        {
            HttpClient client = _httpClientFactory.CreateClient(TEST_API);
            client.BaseAddress = new Uri(destinationURL);
            return client;
        }

        /// <summary>
        /// Builds HTTP Basic credentials from the whole token by Base64-encoding its UTF-8 bytes,
        /// so a token abc becomes Basic YWJj. A null or empty token adds no header at all, so the
        /// request goes out unauthenticated rather than failing here. clientAuthToken is ignored
        /// unless useClientSecretAuth is true.
        /// </summary>
        private void AddSecurityHeaders(HttpClient client, string clientAuthToken, bool useClientSecretAuth)
        {
            string userToken = useClientSecretAuth ? clientAuthToken : Database.Instance.UserAuthToken;

            if (!string.IsNullOrEmpty(userToken))
            {
                var byteArray = Encoding.UTF8.GetBytes(userToken);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", System.Convert.ToBase64String(byteArray));
            }
        }

        private void ClearLastResponse()
        {
            // (HttpStatusCode)100 is Continue. It is used here as the nothing-recorded-yet value,
            // with an empty reason.
            this.LastResponseCode = (HttpStatusCode)100;
            this.LastResponseReason = "";
        }
        #endregion

        #region Deserialisation
        /// <summary>
        /// Public static helper for JSON already held as a string. It uses a default
        /// JsonSerializer, the same settings DeserialiseResponse applies to response bodies.
        /// </summary>
        public static T DeserialisePayload<T>(string payload)
        {
            using (TextReader sr = new StringReader(payload))
            using (JsonReader reader = new JsonTextReader(sr))
            {
                var serializer = new JsonSerializer();
                return serializer.Deserialize<T>(reader);
            }
        }

        /// <summary>
        /// Streams the body into Json.NET instead of reading it into a string first. The
        /// synchronous Deserialize runs inside Task.Run so parsing happens on the thread pool. The
        /// readers stay open until that task finishes because the await sits inside the using
        /// blocks. A body of JSON null yields null, just like a failed status does in the callers.
        /// </summary>
        private async Task<T> DeserialiseResponse<T>(HttpResponseMessage response)
        {
            using (Stream s = await response.Content.ReadAsStreamAsync())
            {
                using (StreamReader sr = new StreamReader(s))
                {
                    using (JsonReader reader = new JsonTextReader(sr))
                    {
                        var serializer = new JsonSerializer();

                        T data = await Task.Run<T>(() => serializer.Deserialize<T>(reader));
                        return data;
                    }
                }
            }
        }
        #endregion

        #region Barcode Scan Functionality
        /// <summary>
        /// Searches for a docket/consignment by barcode. If found and the depot code of the docket/consignment
        /// matches the departing depot that the scanner is using, returns the consignment/docket search result that was found.
        /// Also includes consignment info but does not include description lines.
        /// See DTConsignment.DeparturingDepotId and DTConsignment.ExcludeFromStocktake
        /// </summary>
        /// <param name="barcode">The barcode to search with</param>
        /// <returns>Returns the search result if the barcode page exists for a consignment/docket and can be
        /// linked to a docket/consignment, or if the depot code matches the departing depot for the docket/consignment</returns>
        public async Task<SmartScanResponse> QueryScannedBarcode(string barcode)
        {
            HttpClient client = CreateBaseClient();
            // Unlike the other queries, the stopwatch is stopped only on success, after the status
            // is recorded. A failed scan query therefore writes nothing to the network log.
            Stopwatch timer = Stopwatch.StartNew();
            string endpoint = string.Format(_SCAN_QUERY, barcode);
            string client_data = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");

            // Exceptions from PutAsync, such as timeouts or a missing connection, are not caught
            // here or in most methods below. They reach the caller instead of becoming a null
            // result.
            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString).ConfigureAwait(false))
            {
                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    timer.Stop();
                    DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _SCAN_QUERY, timer.Elapsed.TotalSeconds));

                    SmartScanResponse responseObject = await DeserialiseResponse<SmartScanResponse>(response).ConfigureAwait(false);
                    return responseObject;
                }
            }
            // Reached on any non-success status. The status pair recorded above is all that tells
            // a failure apart from a JSON null body.
            return null;
        }

        #endregion

        #region Docket handling

        /// <summary>
        /// Wraps the 2 request with its own stopwatch, which measures the whole round trip
        /// including deserialisation. That figure is posted alongside the server's
        /// ProcessingTimeInSeconds, so the gap between them is network and client time. Returns the
        /// list from the envelope, or null if the request failed.
        /// </summary>
        public async Task<List<DTODocketSearchResult>> QueryUnconfirmedDocketsAsync(DocketType type, DateTime queryDate)
        {
            List<DTODocketSearchResult> result = null;

            Stopwatch timer = Stopwatch.StartNew();
            var response = await this.QueryUnconfirmedDockets2Async(type, queryDate);
            timer.Stop();

            if (response != null)
            {
                result = response.DocketSearchResultList;

                // Awaited, so the caller also waits for this second request. An exception from it
                // propagates even though the docket list has already arrived. PostLogPerformance
                // does not touch the status pair, so the docket query's status survives.
                await this.PostLogPerformance((double)timer.Elapsed.TotalSeconds, response.ProcessingTimeInSeconds, "QueryUnconfirmedDockets2Async");
            }

            return result;
        }

        /// <summary>
        /// Returns the envelope that carries both the docket list and the server's processing time,
        /// or null on a failed status.
        /// </summary>
        private async Task<DTODocketSearchResultBase> QueryUnconfirmedDockets2Async(DocketType type, DateTime queryDate)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            string endpoint = string.Format(_DOCKET_LIST_QUERY2, type, queryDate.ToString(_dateFormat));
            string client_data = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString).ConfigureAwait(false))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _DOCKET_LIST_QUERY2, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTODocketSearchResultBase object_response = await this.DeserialiseResponse<DTODocketSearchResultBase>(response).ConfigureAwait(false);
                    return object_response;
                }
            }

            return null;
        }

        /// <summary>
        /// Sends the license in the query string and returns the location check result, or null on
        /// a failed status. Without ConfigureAwait(false), its continuations resume on the caller's
        /// context when one exists.
        /// </summary>
        public async Task<VELVATRO.DTO.SmartSCAN.WMS.DTOCheckWmsLocationResponse> CheckWHLocationName(string license)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            string endpoint = string.Format(_CHECK_WMS_LOCATION_NAME, license);
            string client_data = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _CHECK_WMS_LOCATION_NAME, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    VELVATRO.DTO.SmartSCAN.WMS.DTOCheckWmsLocationResponse object_response = await this.DeserialiseResponse<VELVATRO.DTO.SmartSCAN.WMS.DTOCheckWmsLocationResponse>(response);
                    return object_response;
                }
            }

            return null;
        }

        #endregion

        #region Stocktake

        /// <summary>
        /// Same shape as the docket wrapper: it times the whole call, takes the job list out of the
        /// envelope, and posts the timing under the reference QueryJobs2 only when a response
        /// arrived.
        /// </summary>
        public async Task<List<DTOStockTakeJob>> QueryStockTakeJobsAsync()
        {
            List<DTOStockTakeJob> jobs = null;

            Stopwatch timer = Stopwatch.StartNew();
            var response = await this.QueryStockTakeJobs2Async().ConfigureAwait(false);
            timer.Stop();

            if (response != null)
            {
                jobs = response.DTOStockTakeJobList;
                await this.PostLogPerformance((double)timer.Elapsed.TotalSeconds, response.ProcessingTimeInSeconds, "QueryJobs2").ConfigureAwait(false);
            }

            return jobs;
        }

        private async Task<DTOStockTakeJobBase> QueryStockTakeJobs2Async()
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            //call with option useLocationCount = true to determine if we unscancode the location count
            //when job number is entered (workaround) 16 Aug 2022
            string client_data = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(_QUERY_STOCKTAKE_JOBS2 + "?useLocationCount=true", queryString).ConfigureAwait(false))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _QUERY_STOCKTAKE_JOBS2, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTOStockTakeJobBase object_response = await this.DeserialiseResponse<DTOStockTakeJobBase>(response).ConfigureAwait(false);
                    return object_response;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies the location's barcode and name and the job's id and number into one DTO together
        /// with the message info. A null job or location throws NullReferenceException before any
        /// request is sent.
        /// </summary>
        public async Task<DTOCompleteLocationResponse> StockTakeCompleteLocation(DTOStockTakeJob curentJob, DTOStockTakeLocation scannedLocation)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var dto = new DTOCompleteLocation();
            dto.barcode = scannedLocation.barcode;
            dto.name = scannedLocation.name;
            dto.jobId = curentJob.jobId;
            dto.jobNo = curentJob.number;
            dto.msg = GenerateMessageBody();

            // serialize it.            
            var client_data = JsonConvert.SerializeObject(dto);
            StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");


            using (HttpResponseMessage response = await client.PutAsync(_STOCKTAKE_COMPLETE_LOCATION, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _STOCKTAKE_COMPLETE_LOCATION, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTOCompleteLocationResponse responseObject = await this.DeserialiseResponse<DTOCompleteLocationResponse>(response);
                    return responseObject;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the bare list the server sends, with no performance envelope, or null on
        /// failure.
        /// </summary>
        public async Task<List<DTOStockTakeLocation>> QueryStocktakeLocationsAsync(int stocktakeJobId)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            string client_data = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync($"{_STOCKTAKE_QUERY_LOCATIONS}?stocktakeJobId={stocktakeJobId}", queryString).ConfigureAwait(false))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _STOCKTAKE_QUERY_LOCATIONS, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    List<DTOStockTakeLocation> object_response = await this.DeserialiseResponse<List<DTOStockTakeLocation>>(response).ConfigureAwait(false);
                    return object_response;
                }
            }
            return null;
        }

        #endregion

        #region Picking

        /// <summary>
        /// A null result can come from a failed status or from a JSON null body; LastResponseCode
        /// separates the two.
        /// </summary>
        public async Task<DTOPickDocket> QueryPickDocket(string docketNumber)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            string endpoint = string.Format(_QUERY_PICK_DOCKET, docketNumber);
            string client_data = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _QUERY_PICK_DOCKET, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    var docket = await this.DeserialiseResponse<DTOPickDocket>(response);
                    return docket;
                }
            }
            return null;
        }

        #endregion

        #region Parse Soltera Serial
        /// <summary>
        /// Despite the method name, it calls the _PARSE_PRIRATRA_SERIAL endpoint. Returns "" on a
        /// failed status, not null, so callers check for empty rather than null.
        /// </summary>
        public async Task<string> ParseSolteraSerial(string barcode, int docketID)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            string endpoint = string.Format(_PARSE_PRIRATRA_SERIAL, barcode, docketID);
            string client_data = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _PARSE_PRIRATRA_SERIAL, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    string responsePayload = await this.DeserialiseResponse<string>(response);
                    return responsePayload;
                }
            }

            return "";
        }

        /// <summary>
        /// Has three outcomes. It returns the parsed string on success, null when the server
        /// answers with a failure status, and string.Empty without sending anything when the server
        /// API is older than 21.20. ParseSolteraSerial instead returns an empty string on failure.
        /// No stopwatch or network log entry is written here.
        /// </summary>
        public async Task<string> ParseSolteraSerialForDebtor(string barcode, int debtorID)
        {
            HttpClient client = CreateBaseClient();

            if (Database.Instance.CurrentAPIVersionIsAtLeast(Database.APIVersion21_20))
            {
                // API version >= 21.20

                string endpoint = string.Format("api/SmartSCAN/StockTake/ParseGarriliaSerial?barcode={0}&debtorID={1}", barcode, debtorID);
                string client_data = JsonConvert.SerializeObject(GenerateMessageBody());
                StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");

                using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
                {
                    this.LastResponseCode = response.StatusCode;
                    this.LastResponseReason = response.ReasonPhrase;

                    if (response.IsSuccessStatusCode)
                    {
                        string responsePayload = await this.DeserialiseResponse<string>(response);
                        return responsePayload;
                    }
                }

                return null;
            }

            return string.Empty;
        }

        #endregion

        #region Putaway

        /// <summary>
        /// Looks up a put docket by number the same way QueryPickDocket does, with null on a failed
        /// status.
        /// </summary>
        public async Task<DTOPutDocket> QueryPutDocket(string docketNumber)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            string endpoint = string.Format(_QUERY_PUT_DOCKET, docketNumber);

            string client_data = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _QUERY_PUT_DOCKET, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    var docket = await this.DeserialiseResponse<DTOPutDocket>(response);
                    return docket;
                }
            }

            return null;
        }

        /// <summary>
        /// Posts one performance record: the device's measured round trip, the endpoint's own
        /// processing time, and a reference naming the call. It reads LoginResponse without a null
        /// check, unlike GenerateMessageBody, so it throws NullReferenceException when no login
        /// response is stored. A failed status is only written to the local log, and the status
        /// pair is left as the timed request set it.
        /// </summary>
        public async Task PostLogPerformance(double requestResponseSeconds, double endPointProcessingSeconds, string reference)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var d = Database.Instance;
            using (HttpResponseMessage response = await client.PostAsync("api/SmartSCAN/LogPerformance",
                new StringContent(
                    JsonConvert.SerializeObject(
                    new DTDevicePerformanceLog
                    {
                        RequestResponseSeconds = requestResponseSeconds,
                        EndPointProcessingSeconds = endPointProcessingSeconds,
                        Reference = reference,
                        BranchName = d.LoginResponse.branchName,
                        EmployeeName = d.LoginResponse.empName,
                        UniqueID = Database.DeviceUniqueID
                    }),
                    Encoding.UTF8,
                    "application/json"))
                .ConfigureAwait(false))
            {
                if (!response.IsSuccessStatusCode)
                {
                    DebugLogWriter.Instance.WriteLog($"Post log performance error - status code:{response.StatusCode} " +
                        $"reason phrase:{response.ReasonPhrase}");
                }

                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog($"Address: api/SmartSCAN/LogPerformance >>> Processing + Response Time: {timer.Elapsed.TotalSeconds}");
            }
        }

        /// <summary>
        /// Writes a fresh message body into the caller's DTO before sending, so the object passed
        /// in is changed. The reply type is the same one QueryGs1Async returns.
        /// </summary>
        public async Task<Obdero.WebAPI.DTO.SmartSCAN.WMS.DTOQueryPutLicenseResponse> CheckPutProductAsync(Obdero.WebAPI.DTO.SmartSCAN.WMS.DTOQueryPutProduct put)
        {
            HttpClient client = this.CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();
            
            put.Message = GenerateMessageBody();
            
            var data = JsonConvert.SerializeObject(put);
            StringContent queryString = new StringContent(data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(_PUT_LICENSE_QUERY, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _PUT_LICENSE_QUERY, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    var putResponse = await this.DeserialiseResponse<Obdero.WebAPI.DTO.SmartSCAN.WMS.DTOQueryPutLicenseResponse>(response);
                    return putResponse;
                }
            }
            return null;
        }

        /// <summary>
        /// Sends each application identifier and value pair held in Database.Instance.AiValues at
        /// this moment, together with the docket and SSCC. An empty collection sends an empty Data
        /// list.
        /// </summary>
        public async Task<Obdero.WebAPI.DTO.SmartSCAN.WMS.DTOQueryPutLicenseResponse> QueryGs1Async(string docketNumber, int docketId, string sscc)
        {
            HttpClient client = this.CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var put = new Obdero.WebAPI.DTO.SmartSCAN.WMS.DTOQueryPutGS1();
            put.DocketId = docketId;
            put.DocketNumber = docketNumber;
            put.Sscc = sscc;
            put.Data = new System.Collections.Generic.List<DTOGS1Data>();
            foreach (var ai in Database.Instance.AiValues)
            {
                var row = new DTOGS1Data();
                row.ai = ai.AICode;
                row.value = ai.Value;
                put.Data.Add(row);
            }
            put.Message = GenerateMessageBody();

            var serializedData = JsonConvert.SerializeObject(put);
            StringContent queryString = new StringContent(serializedData, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(_PUT_QUERY_GS1, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _PUT_QUERY_GS1, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    var putResponse = await this.DeserialiseResponse<Obdero.WebAPI.DTO.SmartSCAN.WMS.DTOQueryPutLicenseResponse>(response);
                    return putResponse;
                }
            }
            return null;
        }
        #endregion

        #region Login
        /// <summary>
        /// Passes true to CreateBaseClient, so the client secret is sent instead of a user token
        /// and the request does not depend on one. Code, pin, scan and the app version go in the
        /// query string. The body carries only the message info, whose name fields are empty when
        /// no login response is stored yet.
        /// </summary>
        public async Task<DTOEmployeeLogin> QueryEmployeeLogin(string code, string pin, string scan)
        {
            HttpClient client = CreateBaseClient(true);
            Stopwatch timer = Stopwatch.StartNew();

            string endpoint = string.Format(_LOGIN_QUERY, code, pin, scan, SmartSCANApp.PInfo.VersionName);

            var client_data = GenerateMessageBody();
            var json_data = JsonConvert.SerializeObject(client_data);
            StringContent queryString = new StringContent(json_data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString).ConfigureAwait(false))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _LOGIN_QUERY, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTOEmployeeLogin loginResponse = await DeserialiseResponse<DTOEmployeeLogin>(response).ConfigureAwait(false);
                    return loginResponse;
                }
            }
            return null;
        }
        #endregion

        #region Freight

        /// <summary>
        /// Returns true whatever the server replies, and the body is not read; only the status pair
        /// keeps the outcome. A null packageId is sent as -1, so (12, 3, null) becomes
        /// consignmentId=12&amp;itemNumber=3&amp;packageId=-1.
        /// </summary>
        public async Task<bool> CheckDepotArrived(int consignmentId, int itemNumber, int? packageId)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var client_data = GenerateMessageBody();
            var json_data = JsonConvert.SerializeObject(client_data);
            StringContent queryString = new StringContent(json_data, System.Text.Encoding.UTF8, "application/json");

            var pid = packageId.HasValue ? packageId.Value : -1;
            string endpoint = string.Format(_CHECK_DEPOT_ARRIVED, consignmentId, itemNumber, pid);

            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString).ConfigureAwait(false))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _CHECK_DEPOT_ARRIVED, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;
            }

            return true;
        }
        #endregion

        #region Freight
        /// <summary>
        /// Sends both scanned barcodes, the freight one as fBarcode and the dock one as dBarcode.
        /// Returns the consignment reply, or null on a failed status.
        /// </summary>
        public async Task<DTOQueryConnoteResponse> DocktakeConsignment(string freightBarcode, string dockBarcode)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var client_data = GenerateMessageBody();
            var json_data = JsonConvert.SerializeObject(client_data);
            StringContent queryString = new StringContent(json_data, System.Text.Encoding.UTF8, "application/json");

            string endpoint = string.Format(_DOCK_TAKE_SCAN, freightBarcode, dockBarcode);
            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _DOCK_TAKE_SCAN, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTOQueryConnoteResponse dTO_QueryConnoteResponse = await this.DeserialiseResponse<DTOQueryConnoteResponse>(response);
                    return dTO_QueryConnoteResponse;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches by consignment note number and returns the search reply, or null on a failed
        /// status.
        /// </summary>
        public async Task<DTOConnoteSearch> RequestConnotesLocations(string connoteNo)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var jsonData = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(jsonData, System.Text.Encoding.UTF8, "application/json");

            string endpoint = string.Format(_CONNOTE_SEARCH_URL, connoteNo);

            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _CONNOTE_SEARCH_URL, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTOConnoteSearch dTO_ConnoteSearchResponse = await this.DeserialiseResponse<DTOConnoteSearch>(response);
                    return dTO_ConnoteSearchResponse;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks up a consignment from an item label barcode. QueryConsignmentNumber below returns
        /// the same reply type for a consignment number.
        /// </summary>
        public async Task<DTOQueryConnoteResponse> QueryConsignmentBarcode(string barcode)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var jsonData = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(jsonData, System.Text.Encoding.UTF8, "application/json");

            string endpoint = string.Format(_QUERY_CONSIGNMENT_SCAN, barcode);
            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _QUERY_CONSIGNMENT_SCAN, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTOQueryConnoteResponse dTO_QueryConnoteResponse = await this.DeserialiseResponse<DTOQueryConnoteResponse>(response);
                    return dTO_QueryConnoteResponse;

                }
            }

            return null;
        }

        /// <summary>
        /// Sends the consignment number and the LPN together in the query string and returns the
        /// consignment reply the server gives for that pairing.
        /// </summary>
        public async Task<DTOQueryConnoteResponse> QueryLinkLpn(string consignmentNumber, string lpn)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var jsonData = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(jsonData, System.Text.Encoding.UTF8, "application/json");

            string endpoint = string.Format(_QUERY_LINK_CONSIGNMENT, consignmentNumber, lpn);
            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _QUERY_LINK_CONSIGNMENT, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTOQueryConnoteResponse dTO_QueryConnoteResponse = await this.DeserialiseResponse<DTOQueryConnoteResponse>(response);
                    return dTO_QueryConnoteResponse;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets msg on the caller's scan object, replacing any message info it held, before
        /// serialising it.
        /// </summary>
        public async Task<DTODestinationScanResponse> QueryDestinationScan(DTODestinationScan scan)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            scan.msg = GenerateMessageBody();

            var data = JsonConvert.SerializeObject(scan);
            StringContent queryString = new StringContent(data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(_CONSIGNMENT_DESTINATION_SCAN, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _CONSIGNMENT_DESTINATION_SCAN, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTODestinationScanResponse destinationScanResponse = await this.DeserialiseResponse<DTODestinationScanResponse>(response);
                    return destinationScanResponse;
                }
            }
            return null;
        }

        /// <summary>
        /// Same request shape as QueryConsignmentBarcode, against the number lookup endpoint.
        /// </summary>
        public async Task<DTOQueryConnoteResponse> QueryConsignmentNumber(string number)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var jsonData = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(jsonData, System.Text.Encoding.UTF8, "application/json");

            string endpoint = string.Format(_QUERY_CONSIGNMENT_NUMBER, number);
            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _QUERY_CONSIGNMENT_NUMBER, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTOQueryConnoteResponse dTO_QueryConnoteResponse = await this.DeserialiseResponse<DTOQueryConnoteResponse>(response);
                    return dTO_QueryConnoteResponse;

                }
            }

            return null;
        }

        /// <summary>
        /// Returns the detail lines for one consignment number, or null on a failed status.
        /// </summary>
        public async Task<List<JobDetailLine>> QueryConsignmentDetailLines(string consignmentNo)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var jsonData = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(jsonData, System.Text.Encoding.UTF8, "application/json");

            string endpoint = string.Format(_QUERY_CONSGINMENT_DETAIL_LINES, consignmentNo);
            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _QUERY_CONSGINMENT_DETAIL_LINES, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    List<JobDetailLine> jobDetailLines = await this.DeserialiseResponse<List<JobDetailLine>>(response);
                    return jobDetailLines;
                }
            }

            return null;
        }

        /// <summary>
        /// The body is the caller's PUDMessageInfo rather than the SSMessageInfo most calls send. A
        /// null addedFromSplitID is written as nothing, so (12, null) gives
        /// consignmentDetailID=12&amp;addedFromSplitID=.
        /// </summary>
        public async Task<List<JobDetailLine.LicensePlate>> RequestLicensePlates(int consignmentDetailID, int? addedFromSplitID, PUDMessageInfo msg)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();
            
            string data = JsonConvert.SerializeObject(msg);
            StringContent queryString = new StringContent(data, System.Text.Encoding.UTF8, "application/json");

            var endpoint = string.Format(_REQUEST_LICENSE_PLATES, consignmentDetailID, addedFromSplitID);
            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _REQUEST_LICENSE_PLATES, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    List<JobDetailLine.LicensePlate> licensePlateList = await this.DeserialiseResponse<List<JobDetailLine.LicensePlate>>(response);
                    return licensePlateList;
                }
            }
            return null;
        }

        /// <summary>
        /// Also uses the caller's PUDMessageInfo as the body. Build it with GeneratePUDMessageBody
        /// when the fleet, driver or device ids need to differ from the stored ones.
        /// </summary>
        public async Task<List<DTOProductReading>> RequestLicensePlateProductReadings(string barcode, PUDMessageInfo msg)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();
            
            var data = JsonConvert.SerializeObject(msg);
            StringContent queryString = new StringContent(data, System.Text.Encoding.UTF8, "application/json");

            string endpoint = string.Format(_REQUEST_LICENSE_PLATE_PRODUCT_READINGS, barcode);
            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _REQUEST_LICENSE_PLATE_PRODUCT_READINGS, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    List<DTOProductReading> licensePlateProductReadings = await this.DeserialiseResponse<List<DTOProductReading>>(response);
                    return licensePlateProductReadings;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the server's bool on success and false on any failed status. A false result
        /// alone does not say whether the plate was rejected or the call failed; LastResponseCode
        /// does.
        /// </summary>
        public async Task<bool> ValidateLicensePlate(string LPNNo)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var data = JsonConvert.SerializeObject(GeneratePUDMessageBody());
            StringContent queryString = new StringContent(data, System.Text.Encoding.UTF8, "application/json");

            var endpoint = string.Format(_VALIDATE_LPN_URL, LPNNo);
            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _VALIDATE_LPN_URL, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    bool replyResult = await this.DeserialiseResponse<bool>(response);
                    return replyResult;
                }
            }

            return false;
        }

        /// <summary>
        /// Identifiers go in the query string while the readings list travels in the body, wrapped
        /// with a PUD message. Returns the server's bool, or false on a failed status.
        /// </summary>
        public async Task<bool> SaveLicensePlateAndProductReadings(int consignmentID, string consignmentNo, int consignmentDetailID, string barcode, string palletNumber, int? addedFromSplitID, List<DTOProductReading> productReadings)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var packet = new ProductReadingPacket { ProductReadings = productReadings, MessageInfo = GeneratePUDMessageBody() };
            var data = JsonConvert.SerializeObject(packet);
            StringContent queryString = new StringContent(data, System.Text.Encoding.UTF8, "application/json");

            var endpoint = string.Format(_SAVE_LICENSE_PLATE_AND_PRODUCT_READINGS, consignmentID, consignmentNo, consignmentDetailID, barcode, palletNumber, addedFromSplitID);
            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _SAVE_LICENSE_PLATE_AND_PRODUCT_READINGS, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    bool replyResult = await this.DeserialiseResponse<bool>(response);
                    return replyResult;
                }
            }
            return false;
        }

        /// <summary>
        /// The only DELETE request in the class. It sends no body, so no message info reaches the
        /// server with it.
        /// </summary>
        public async Task<bool> DeleteProductReading(int productReadingID)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var endpoint = string.Format(_DELETE_PRODUCT_READING, productReadingID);
            using (HttpResponseMessage response = await client.DeleteAsync(endpoint))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _DELETE_PRODUCT_READING, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    bool replyResult = await this.DeserialiseResponse<bool>(response);
                    return replyResult;
                }
            }
            return false;
        }

        /// <summary>
        /// Despite the delete, this is a PUT carrying the PUD message, with the plate barcode in
        /// the query string.
        /// </summary>
        public async Task<bool> DeleteLicensePlateAndProductReadings(string barcode)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var data = JsonConvert.SerializeObject(GeneratePUDMessageBody());
            StringContent queryString = new StringContent(data, System.Text.Encoding.UTF8, "application/json");

            var endpoint = string.Format(_DELETE_LICENSE_PLATE_AND_PRODUCT_READINGS, barcode);
            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _DELETE_LICENSE_PLATE_AND_PRODUCT_READINGS, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    bool replyResult = await this.DeserialiseResponse<bool>(response);
                    return replyResult;
                }
            }

            return false;
        }

        /// <summary>
        /// A deviceId or driverId of -1 means use the stored value, so
        /// GeneratePUDMessageBody(driverId: 7) gives DriverId 7 and DeviceId from MobilityDeviceId.
        /// fleetId has no stored fallback and is sent as given, -1 included. LoginResponse is read
        /// without a null check. SentAt keeps the local clock reading with Kind Unspecified, so
        /// Json.NET writes it without an offset, while SentAtUTC carries the same instant in UTC.
        /// </summary>
        public static PUDMessageInfo GeneratePUDMessageBody(int fleetId = -1, int driverId = -1, int deviceId = -1)
        {
            var d = Database.Instance;
            DateTime t = DateTime.Now;
            var m = new PUDMessageInfo
            {
                AppVersion = "SmartSCAN " + SmartSCANApp.PInfo.VersionName,
                DeviceId = deviceId != -1 ? deviceId : d.MobilityDeviceId,
                DeviceUniqueId = d.LoginResponse.DeviceUniqueID,
                DriverId = driverId != -1 ? driverId : d.EmployeeId,
                EntityID = d.LoginResponse.entityId,
                FleetId = fleetId,
                IdType = PUDMessageInfo.UniqueIdType.AndroidId,
                SentAt = new DateTime(t.Ticks, DateTimeKind.Unspecified),
                SentAtUTC = t.ToUniversalTime()
            };

            return m;
        }

        /// <summary>
        /// Sends the consignment's id and number with the license to link, plus the message info,
        /// and returns the link reply or null.
        /// </summary>
        public async Task<DTOLinkLicenceResponse> LinkLicenseToConsignment(DTOConsignment cn, string license)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var d = new DTOLinkLicence();

            d.consId = cn.id;
            d.number = cn.number;
            d.licence = license;
            d.msg = GenerateMessageBody();

            string data = JsonConvert.SerializeObject(d);
            var queryString = new StringContent(data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(_LINK_LICENSE, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _LINK_LICENSE, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {

                    DTOLinkLicenceResponse result = await this.DeserialiseResponse<DTOLinkLicenceResponse>(response);
                    return result;
                }
            }

            return null;
        }


        /// <summary>
        /// Stamps a fresh message body onto the caller's scan object, then returns the arrived-scan
        /// reply or null on a failed status.
        /// </summary>
        public async Task<DTOLocalArrivedResponse> LocalArrivedScan(DTOLocalArrivedScan scan)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            scan.msg = GenerateMessageBody();

            var data = JsonConvert.SerializeObject(scan);
            StringContent queryString = new StringContent(data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(_LOCAL_ARRIVED_SCAN, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _LOCAL_ARRIVED_SCAN, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTOLocalArrivedResponse arrivedScanResponse = await this.DeserialiseResponse<DTOLocalArrivedResponse>(response);
                    return arrivedScanResponse;
                }
            }

            return null;
        }

        /// <summary>
        /// Servers older than API 20.16 get the original Runsheets call, which returns a bare list
        /// and posts no timing. Newer servers get Runsheets2, whose envelope adds the server
        /// processing time posted under the reference Runsheets2. Either way a failure yields null.
        /// </summary>
        public async Task<List<DTOManifest>> QueryLocalRunsheetsAsync()
        {
            List<DTOManifest> list = null;
            if (Database.Instance.CurrentAPIVersionIsLessThan(Database.APIVersion20_16))
            {
                list = await QueryLocalRunsheets1Async().ConfigureAwait(false);
            }
            else
            {
                Stopwatch timer = Stopwatch.StartNew();
                DTOManifestBase response = await this.QueryLocalRunsheets2Async().ConfigureAwait(false);
                timer.Stop();

                if (response != null)
                {
                    list = response.DTOManifestList;
                    await this.PostLogPerformance(timer.Elapsed.TotalSeconds, response.ProcessingTimeInSeconds, "Runsheets2").ConfigureAwait(false);
                }
            }
            return list;
        }

        /// <summary>
        /// Legacy path that deserialises a plain list; only the version check in
        /// QueryLocalRunsheetsAsync chooses it.
        /// </summary>
        private async Task<List<DTOManifest>> QueryLocalRunsheets1Async()
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            string client_data = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(_QUERY_LOCAL_RUNSHEETS, queryString).ConfigureAwait(false))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _QUERY_LOCAL_RUNSHEETS, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    List<DTOManifest> responseObject = await this.DeserialiseResponse<List<DTOManifest>>(response).ConfigureAwait(false);
                    return responseObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the envelope holding both the manifest list and ProcessingTimeInSeconds.
        /// </summary>
        private async Task<DTOManifestBase> QueryLocalRunsheets2Async()
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            string client_data = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(_QUERY_LOCAL_RUNSHEETS2, queryString).ConfigureAwait(false))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _QUERY_LOCAL_RUNSHEETS2, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTOManifestBase responseObject = await this.DeserialiseResponse<DTOManifestBase>(response).ConfigureAwait(false);
                    return responseObject;
                }
            }
            return null;
        }

        /// <summary>
        /// bool.ToString capitalises, so departing = true becomes Manifests?departing=True.
        /// </summary>
        public async Task<List<DTOManifest>> QueryManifestList(bool departing)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            string client_data = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");
            string endPoint = string.Format(_QUERY_MANIFESTS, departing.ToString());
            using (HttpResponseMessage response = await client.PutAsync(endPoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _QUERY_MANIFESTS, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    List<DTOManifest> responseObject = await this.DeserialiseResponse<List<DTOManifest>>(response);
                    return responseObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Same as QueryManifestList but for trailer loads, with the same True or False formatting
        /// of departing.
        /// </summary>
        public async Task<List<DTOTrailerLoad>> QueryTrailerLoadList(bool departing)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            string client_data = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");
            string endPoint = string.Format(_QUERY_TRAILERLOADS, departing.ToString());
            using (HttpResponseMessage response = await client.PutAsync(endPoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _QUERY_TRAILERLOADS, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    List<DTOTrailerLoad> responseObject = await this.DeserialiseResponse<List<DTOTrailerLoad>>(response);
                    return responseObject;
                }
            }
            return null;
        }

        /// <summary>
        /// Overwrites msg on the caller's scan with fresh message info and returns the arrival
        /// reply, or null on a failed status.
        /// </summary>
        public async Task<DTOManifestArrivedResponse> ArrivedManifestScan(DTOManifestArrivalScan scan)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            scan.msg = GenerateMessageBody();

            var data = JsonConvert.SerializeObject(scan);
            StringContent queryString = new StringContent(data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(_ARRIVED_MANIFEST_ITEM_SCAN, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _ARRIVED_MANIFEST_ITEM_SCAN, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTOManifestArrivedResponse arrivedScanResponse = await this.DeserialiseResponse<DTOManifestArrivedResponse>(response);
                    return arrivedScanResponse;
                }
            }

            return null;

        }

        /// <summary>
        /// Same pattern for a runsheet item scan: the caller's DTO gets fresh message info and the
        /// reply or null comes back.
        /// </summary>
        public async Task<DTORunsheetItemScanResponse> RunsheetItemScanAsync(DTORunsheetItemScan scan)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            scan.msg = GenerateMessageBody();

            var data = JsonConvert.SerializeObject(scan);
            StringContent queryString = new StringContent(data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(_RUNSHEET_ITEM_SCAN, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _RUNSHEET_ITEM_SCAN, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTORunsheetItemScanResponse runsheetScanResponse = await this.DeserialiseResponse<DTORunsheetItemScanResponse>(response);
                    return runsheetScanResponse;
                }
            }

            return null;

        }



        /// <summary>
        /// The load is identified by both its id and its number, and the scan type is written by
        /// enum name. Returns the list of missing items, or null on failure.
        /// </summary>
        public async Task<List<ConsignmentMissingItems>> QueryMissingItemsAsync(int loadId, string loadNo, ManifestScanType type)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            string endpoint = string.Format(_QUERY_MISSING_ITEMS, loadId, loadNo, type);

            string client_data = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(client_data, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _QUERY_MISSING_ITEMS, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    List<ConsignmentMissingItems> missingItems = await this.DeserialiseResponse<List<ConsignmentMissingItems>>(response);
                    return missingItems;
                }
            }

            return null;
        }

        /// <summary>
        /// Chooses the endpoint by API version and hands everything else to the private overload.
        /// Only the DepartingManifest2 path posts a performance record, using
        /// ProcessingTimeInSeconds from the response.
        /// </summary>
        public async Task<DTODepartingManifestResponse> DepartingManifestScanAsync(DTOManifest manifest, LoadingType type, string scannedBarcode, bool transhipApprovalGranted)
        {
            DTODepartingManifestResponse responseDTO;

            if (Database.Instance.CurrentAPIVersionIsLessThan(Database.APIVersion20_16))
            {
                responseDTO = await this.DepartingManifestScanAsync(_DEPARTING_MANIFEST_SCAN, manifest, type, scannedBarcode, transhipApprovalGranted).ConfigureAwait(false);
            }
            else
            {
                Stopwatch timer = Stopwatch.StartNew();
                responseDTO = await this.DepartingManifestScanAsync(_DEPARTING_MANIFEST_SCAN2, manifest, type, scannedBarcode, transhipApprovalGranted);
                timer.Stop();
                if (responseDTO != null)
                {
                    await this.PostLogPerformance(timer.Elapsed.TotalSeconds, responseDTO.ProcessingTimeInSeconds, "DepartingManifest2").ConfigureAwait(false);
                }
            }
            return responseDTO;
        }

        /// <summary>
        /// Builds the scan DTO from the manifest's id and number, the loading type, the scanned
        /// barcode and the tranship approval flag. The network log records whichever endpoint was
        /// passed in.
        /// </summary>
        private async Task<DTODepartingManifestResponse> DepartingManifestScanAsync(string apiEndPoint, DTOManifest manifest, LoadingType type, string scannedBarcode, bool transhipApprovalGranted)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var scan = new DTODepartingManifestScan();
            scan.manifestId = manifest.id;
            scan.manifestNo = manifest.number;
            scan.loading = type;
            scan.cnBarcode = scannedBarcode;
            scan.TranshipApprovalGranted = transhipApprovalGranted;
            scan.msg = GenerateMessageBody();

            var dataDTO = JsonConvert.SerializeObject(scan);
            StringContent dataContent = new StringContent(dataDTO, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(apiEndPoint, dataContent).ConfigureAwait(false))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", apiEndPoint, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTODepartingManifestResponse manifestScanResponse = await this.DeserialiseResponse<DTODepartingManifestResponse>(response).ConfigureAwait(false);
                    return manifestScanResponse;
                }
            }

            return null;
        }

        /// <summary>
        /// Mirrors the manifest scan for a trailer load but has a single endpoint, with no version
        /// check and no performance post.
        /// </summary>
        public async Task<DTODepartingTrailerLoadResponse> DepartingTrailerLoadScanAsync(DTOTrailerLoad trailerLoad, LoadingType type, string scannedBarcode, bool transhipApprovalGranted)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            var scan = new DTODepartingTrailerLoadScan();
            scan.loadID = trailerLoad.id;
            scan.loadNo = trailerLoad.number;
            scan.loading = type;
            scan.cnBarcode = scannedBarcode;
            scan.TranshipApprovalGranted = transhipApprovalGranted;
            scan.msg = GenerateMessageBody();

            var dataDTO = JsonConvert.SerializeObject(scan);
            StringContent dataContent = new StringContent(dataDTO, System.Text.Encoding.UTF8, "application/json");

            using (HttpResponseMessage response = await client.PutAsync(_DEPARTING_TRAILER_LOAD_SCAN, dataContent))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _DEPARTING_TRAILER_LOAD_SCAN, timer.Elapsed.TotalSeconds));

                this.LastResponseCode = response.StatusCode;
                this.LastResponseReason = response.ReasonPhrase;

                if (response.IsSuccessStatusCode)
                {
                    DTODepartingTrailerLoadResponse trailerLoadScanResponse = await this.DeserialiseResponse<DTODepartingTrailerLoadResponse>(response);
                    return trailerLoadScanResponse;
                }
            }

            return null;
        }


        #endregion

        #region Admin

        /// <summary>
        /// Static and only reports its outcome. It builds its own instance, so no caller's status
        /// pair changes. Every exception is caught and written to the local logs, and a failed
        /// status is logged too. The caller gets no indication either way.
        /// </summary>
        public async static Task LogoutEmployeeAsync(bool fromIdle)
        {
            try
            {
                var service = new RestServiceFunctions();
                HttpClient client = service.CreateBaseClient();
                Stopwatch timer = Stopwatch.StartNew();

                string endpoint = string.Format(_LOGOUT_URL, fromIdle.ToString());
                string responseString = JsonConvert.SerializeObject(GenerateMessageBody());
                StringContent queryString = new StringContent(responseString, System.Text.Encoding.UTF8, "application/json");

                using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
                {
                    timer.Stop();
                    DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _LOGOUT_URL, timer.Elapsed.TotalSeconds));

                    if (!response.IsSuccessStatusCode)
                    {
                        DebugLogWriter.Instance.WriteLog(string.Format("LogoutEmployee Not Successful. Err:[{0}] {1}", response.StatusCode, response.ReasonPhrase));
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogWriter.Instance.WriteLog("LogoutEmployee exception:" + ex.Message);
                DebugLogWriter.Instance.WriteExceptionLog("LogoutEmployee", ex);
            }
        }

        /// <summary>
        /// Sent only to servers at 21.17 or later; older ones get nothing and nothing is logged
        /// locally. The message goes in the query string, escaped. Exceptions are swallowed and
        /// reported to App Center.
        /// </summary>
        public async Task LogInformation(string message, bool writeToZentaniaMonitor = false)
        {
            var client = this.CreateBaseClient();
            try
            {
                if (!Database.Instance.CurrentAPIVersionIsLessThan(Database.APIVersion21_17))
                {
                    var response = await client.PostAsync(
                        $"api/SmartSCAN/LogInformation?message={Uri.EscapeDataString(message)}&writeToZentaniaMonitor={writeToZentaniaMonitor}",
                        new StringContent(JsonConvert.SerializeObject(GenerateMessageBody()), Encoding.UTF8, "application/json"));
                    if (!response.IsSuccessStatusCode)
                    {
                        DebugLogWriter.Instance.WriteLog($"Post information log - status code: {response.StatusCode} " +
                            $"reason phrase :{response.ReasonPhrase} message: { message }");
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogWriter.Instance.WriteLog($"RestFunctions.LogInformation - exception: {ex}");
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Same flow as LogInformation, posting to LogDebug instead. It is sent only to servers
        /// from 21.17, with the message escaped into the query string, and exceptions are swallowed
        /// and tracked in App Center.
        /// </summary>
        public async Task LogDebug(string message, bool writeToZentaniaMonitor = false)
        {
            var client = this.CreateBaseClient();
            try
            {
                if (!Database.Instance.CurrentAPIVersionIsLessThan(Database.APIVersion21_17))
                {
                    var response = await client.PostAsync(
                        $"api/SmartSCAN/LogDebug?message={Uri.EscapeDataString(message)}&writeToZentaniaMonitor={writeToZentaniaMonitor}",
                        new StringContent(JsonConvert.SerializeObject(GenerateMessageBody()), Encoding.UTF8, "application/json"));
                    if (!response.IsSuccessStatusCode)
                    {
                        DebugLogWriter.Instance.WriteLog($"Post debug log - status code: {response.StatusCode} " +
                            $"reason phrase :{response.ReasonPhrase} message: { message }");
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogWriter.Instance.WriteLog($"RestFunctions.LogDebug - exception: {ex}");
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Servers older than 21.17 get the legacy exception-log endpoint with a full
        /// DTOAppException, and the exception is also written locally. Newer servers receive only
        /// the escaped message plus message info.
        /// </summary>
        public async Task LogError(Exception exception, string message)
        {
            var client = this.CreateBaseClient();
            try
            {
                if (Database.Instance.CurrentAPIVersionIsLessThan(Database.APIVersion21_17))
                {
                    var appEx = CreateAppException(exception, message);

                    // Started without awaiting. SendApplicationExceptionLogAsync catches and logs
                    // its own failures, so the discarded task does not fault.
                    _ = RestServiceFunctions.SendApplicationExceptionLogAsync(appEx);
                    DebugLogWriter.Instance.WriteExceptionLog(message, exception);
                }
                else
                {
                    // Only the message text reaches the server on this path; the exception object
                    // is reported solely through App Center below.
                    var response = await client.PostAsync(
                        "api/SmartSCAN/LogError?message=" + Uri.EscapeDataString(message),
                        new StringContent(JsonConvert.SerializeObject(GenerateMessageBody()), Encoding.UTF8,
                            "application/json"));
                    if (!response.IsSuccessStatusCode)
                    {
                        DebugLogWriter.Instance.WriteLog($"Post error log - status code: {response.StatusCode} " +
                            $"reason phrase :{response.ReasonPhrase} message: { message }");
                    }
                }

                //log in app center crashes or analytics as per device version
                var properties = HelperFunctions.AppCenterBasics(message);
                // Runs for old and new servers alike, after either branch has sent its report.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(exception, properties);
            }
            catch (Exception ex)
            {
                DebugLogWriter.Instance.WriteLog($"RestFunctions.LogError - exception: {ex}");
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// From API 21.20.3 the readings are wrapped with message info and sent to the
        /// barcoded-package endpoint; older servers get the bare list. Both templates take the same
        /// two values, so barcodedPackageID 42 with takenAt left at -1 ends in
        /// barcodedPackageID=42&amp;takenAt=-1. Failures are only logged, nothing is returned, and
        /// exceptions are caught.
        /// </summary>
        public static async Task SaveProductReadings(List<DTOProductReading> productReadings, int barcodedPackageID, int takenAt = -1)
        {
            try
            {
                var service = new RestServiceFunctions();
                HttpClient client = service.CreateBaseClient();
                Stopwatch timer = Stopwatch.StartNew();

                string apiEndpoint;
                string data;
                if (Database.Instance.CurrentAPIVersionIsAtLeast(Database.APIVersion21_20_3))
                {
                    apiEndpoint = _SAVE_BARCODED_PACKACE_PRODUCT_READINGS;
                    data = JsonConvert.SerializeObject(new DTOProductReadingPacket { MessageInfo = GenerateMessageBody(), ProductReadings = productReadings });
                }
                else
                {
                    apiEndpoint = _SAVE_PRODUCT_READINGS;
                    data = JsonConvert.SerializeObject(productReadings);
                }

                StringContent queryString = new StringContent(data, System.Text.Encoding.UTF8, "application/json");
                string endpoint = string.Format(apiEndpoint, barcodedPackageID, takenAt);

                using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
                {
                    timer.Stop();
                    DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", apiEndpoint, timer.Elapsed.TotalSeconds));

                    if (!response.IsSuccessStatusCode)
                    {
                        DebugLogWriter.Instance.WriteLog(string.Format("Save Product Readings Not Successful. Err:[{0}] {1}", response.StatusCode, response.ReasonPhrase));
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogWriter.Instance.WriteLog("Save Product Readings exception:" + ex.Message);
                DebugLogWriter.Instance.WriteExceptionLog("Save Product Readings", ex);
            }
        }

        /// <summary>
        /// Built fresh for each request, so SentAt and SentAtUTC mark the send time. Employee,
        /// branch and device-code names fall back to empty strings when no login response is
        /// stored, so it can be used before login, as QueryEmployeeLogin does. The numeric ids come
        /// straight from Database.Instance.
        /// </summary>
        public static SSMessageInfo GenerateMessageBody()
        {
            var d = Database.Instance;
            DateTime t = DateTime.Now;
            string employeeName = "";
            string branchName = "";
            string deviceCode = "";

            if (d.LoginResponse != null)
            {
                employeeName = d.LoginResponse.empName;
                branchName = d.LoginResponse.branchName;
                deviceCode = d.LoginResponse.deviceCode;
            }

            var m = new SSMessageInfo
            {
                uniqueId = Database.DeviceUniqueID,
                uniqueIdType = Database.UniqueIdType,
                warehouseId = d.WarehouseId,
                entityId = d.EntityId,
                branchId = d.BranchId,
                depotId = d.DepotId,
                mobilityDeviceId = d.MobilityDeviceId,
                employeeId = d.EmployeeId,
                SentAt = new DateTime(t.Ticks, DateTimeKind.Unspecified),
                SentAtUTC = t.ToUniversalTime(),
                AppVersion = d.DeviceVersion,
                EmployeeName = employeeName,
                BranchName = branchName,
                DeviceCode = deviceCode
            };

            return m;
        }

        [Obsolete("Deprecated, in use in RestFunctions.LogError for backwards compatability for device <21.17")]
        public static async Task SendApplicationExceptionLogAsync(DTOAppException appEx)
        {
            // Sends the DTO as is, with no message info wrapper. Any exception, including one from
            // creating the client, is caught and only logged locally.
            try
            {
                var service = new RestServiceFunctions();
                HttpClient client = service.CreateBaseClient();
                Stopwatch timer = Stopwatch.StartNew();

                var serializedEx = JsonConvert.SerializeObject(appEx);
                var queryString = new StringContent(serializedEx, System.Text.Encoding.UTF8, "application/json");
                using (HttpResponseMessage response = await client.PutAsync(RestServiceFunctions._LOG_APP_EXCEPTION_URL, queryString))
                {
                    timer.Stop();
                    DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _LOG_APP_EXCEPTION_URL, timer.Elapsed.TotalSeconds));

                    if (!response.IsSuccessStatusCode)
                    {
                        DebugLogWriter.Instance.WriteLog(string.Format("SendApplicationExceptionLog Not Successful. Err:[{0}] {1}", response.StatusCode, response.ReasonPhrase));
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogWriter.Instance.WriteLog("SendApplicationExceptionLog.Exception: " + ex.Message);
                DebugLogWriter.Instance.WriteExceptionLog("SendApplicationExceptionLog", ex);
            }
        }

        /// <summary>
        /// Stamps the capture moment in local time with Kind Unspecified and again in UTC, and
        /// records the device ids, the caller's where label and the handled flag. The exception is
        /// wrapped in a DTOException for serialisation.
        /// </summary>
        public static DTOAppException CreateAppException(Exception ex, string where, bool handled = true)
        {
            var e = new DTOAppException();
            e.occuredAt = new DateTime(DateTime.Now.Ticks, DateTimeKind.Unspecified);
            e.occuredAtUTC = DateTime.Now.ToUniversalTime();
            e.deviceId = Database.DeviceUniqueID;
            e.MobilityDeviceId = Database.Instance.MobilityDeviceId;
            e.where = where;
            e.handled = handled;
            e.deviceVersion = SmartSCANApp.PInfo.VersionName;
            e.exception = new DTOException(ex);

            return e;
        }

        /// <summary>
        /// Sends the message info as the body, with the exception text placed in the query string.
        /// Failures and exceptions are only written to the local logs.
        /// </summary>
        public static async Task SendApplicationExceptionStringLog(string exString)
        {
            try
            {
                var service = new RestServiceFunctions();
                HttpClient client = service.CreateBaseClient();
                Stopwatch timer = Stopwatch.StartNew();

                SSMessageInfo messageInfo = GenerateMessageBody();
                string responseString = JsonConvert.SerializeObject(messageInfo);
                StringContent queryString = new StringContent(responseString, System.Text.Encoding.UTF8, "application/json");
                string endpoint = string.Format(_LOG_APP_EXCEPTION_STRING_URL, exString);

                using (HttpResponseMessage response = await client.PutAsync(endpoint, queryString))
                {
                    timer.Stop();
                    DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _LOG_APP_EXCEPTION_STRING_URL, timer.Elapsed.TotalSeconds));

                    if (!response.IsSuccessStatusCode)
                    {
                        DebugLogWriter.Instance.WriteLog(string.Format("SendApplicationExceptionLog Not Successful. Err:[{0}] {1}", response.StatusCode, response.ReasonPhrase));
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogWriter.Instance.WriteLog("SendApplicationExceptionStringLog.Exception: " + ex.Message);
                DebugLogWriter.Instance.WriteExceptionLog("SendApplicationExceptionStringLog", ex);
            }
        }

        /// <summary>
        /// Takes the text between the first &lt;!-- and the following --&gt;. A body
        /// &lt;!--Timeout--&gt; gives indexStart 0 + 4 = 4 and indexEnd 11, returning Timeout. When
        /// no --&gt; follows, the whole body is returned.
        /// </summary>
        private async Task<string> HandleInternalServerError(HttpResponseMessage response, string topic, string function, string contentString = "")
        {
            string errorString = await response.Content.ReadAsStringAsync();
            string returnString = "";
            int indexStart = errorString.IndexOf("<!--");
            int indexEnd = errorString.IndexOf("-->");
            indexStart = indexStart + 4; // move to the end of the <!--, now the title

            if ((indexStart > 0) && (indexEnd >= indexStart))
            {
                returnString = errorString.Substring(indexStart, indexEnd - indexStart);
            }
            else
            {
                returnString = errorString;
            }
            return returnString;
        }

        /// <summary>
        /// Throws on every path. A 500 reads the error body first and then throws
        /// InternalServerError, a 403 throws ResponseForbiddenException, and any other status
        /// throws ResponseFailedException carrying the status, reason and URL.
        /// </summary>
        private async Task HandleResponseErrorCode(HttpResponseMessage response, string url, string function, string contentString = "")
        {
            switch ((int)response.StatusCode)
            {
                case (int)(System.Net.HttpStatusCode.InternalServerError):
                    await this.HandleInternalServerError(response, url, function, contentString);
                    throw new InternalServerError(function);

                case (int)(System.Net.HttpStatusCode.Forbidden):
                    throw new ResponseForbiddenException(function);

                default:
                    throw new ResponseFailedException(function, response.StatusCode, response.ReasonPhrase, url);
            }
        }
        #endregion

        #region Download File -- download the new SmartSCAN version

        /// <summary>
        /// A failed status becomes an exception through HandleResponseErrorCode rather than a null
        /// or false result, and the status pair is not recorded. ResponseHeadersRead lets the send
        /// complete once the headers arrive, so the body is read afterwards as a stream.
        /// </summary>
        public async Task<bool> DownloadUpdate(Stream fileStream)
        {
            HttpClient client = CreateBaseClient();
            Stopwatch timer = Stopwatch.StartNew();

            string responseString = JsonConvert.SerializeObject(GenerateMessageBody());
            StringContent queryString = new StringContent(responseString, System.Text.Encoding.UTF8, "application/json");

            // Changes the Accept header of this client alone, since it was created just for this
            // call.
            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));
            // The URI is the base address text joined directly to the path, so the base address
            // needs a trailing slash for the path to land beneath it.
            var request = new HttpRequestMessage()
            {
                Content = queryString,
                Method = HttpMethod.Put,
                RequestUri = new Uri(client.BaseAddress + _DOWNLOAD_UPDATE_URL)
            };

            using (HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
            {
                timer.Stop();
                DebugLogWriter.Instance.WriteNetworkLog(string.Format("Address: {0} >>> Processing + Response Time: {1}", _DOWNLOAD_UPDATE_URL, timer.Elapsed.TotalSeconds));

                if (response.IsSuccessStatusCode)
                {
                    // True only when the whole body was written. False when StopDownload
                    // intervened or the copy threw.
                    bool trappEx = await ReadStreamWriteStreamBytes(response, fileStream);
                    return trappEx;
                }

                await this.HandleResponseErrorCode(response, _DOWNLOAD_UPDATE_URL, "DownloadUpdate");
            }

            return false;

        }

        /// <summary>
        /// Clears the shared flag, so the copy loop ends after its current chunk and the download
        /// returns false without DownloadFinished. A call made before ReadStreamWriteStreamBytes
        /// starts is undone when that method sets the flag true again.
        /// </summary>
        public static void StopDownload()
        {
            _continueDownload = false;
        }

        /// <summary>
        /// Buffers the whole body in memory first, because the total length is needed for
        /// DownloadStarted and the percentages. It then writes the data to fileStream in 2048-byte
        /// chunks. Any exception, including one from an event handler or the file stream, becomes
        /// false.
        /// </summary>
        private async Task<bool> ReadStreamWriteStreamBytes(HttpResponseMessage response, Stream fileStream)
        {
            try
            {
                _continueDownload = true;
                using (Stream s = await response.Content.ReadAsStreamAsync())
                {
                    using (MemoryStream tempMemoryStream = new MemoryStream()) // create a temporary memory stream, before calculating the file length
                    {
                        await s.CopyToAsync(tempMemoryStream);
                        var streamLength = tempMemoryStream.Length;
                        long totalDownloaded = 0;
                        long previousPercentage = 0;
                        DownloadStarted?.Invoke(this, streamLength);


                        tempMemoryStream.Position = 0;
                        int count = 0;
                        byte[] buf = new byte[2048];
                        do
                        {

                            count = await tempMemoryStream.ReadAsync(buf, 0, 2048);
                            await fileStream.WriteAsync(buf, 0, count);
                            totalDownloaded = totalDownloaded + count;

                            if (PercentageDownloaded != null)
                            {
                                // Convert.ToInt64 rounds to a whole number. For a 10000-byte body
                                // the first chunk gives 20.48 and reports 20, and the second gives
                                // 40.96 and reports 41. An empty body gives 0/0, which is NaN;
                                // Convert.ToInt64 throws OverflowException on it, and the catch
                                // returns false.
                                var newPercentage = Convert.ToInt64((((double)totalDownloaded / (double)streamLength) * 100));
                                // Events and flushes happen only when the rounded value changes.
                                // Because previousPercentage starts at 0, a download makes at most
                                // 100 reports however many chunks it has.
                                if (newPercentage != previousPercentage)
                                {
                                    previousPercentage = newPercentage;
                                    PercentageDownloaded(this, newPercentage);
                                    fileStream.Flush();
                                }
                            }

                        } while (s.CanRead && count > 0 && _continueDownload);

                        // The loop stops on a zero-byte read at the end of the buffer or when the
                        // flag is cleared. Only the cleared flag counts as cancelled, and the
                        // chunks already written stay in fileStream.
                        if (_continueDownload == false)
                        {
                            return false;
                        }


                        fileStream.Flush();
                        DownloadFinished?.Invoke(this, new System.EventArgs());
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region Send zipped log files
        /// <summary>
        /// Not async because C# async methods cannot have out parameters. It returns PutAsync's
        /// task directly and hands the caller the timestamp stamped into SentAt and SentAtUtc. The
        /// caller awaits that task and owns the response, including disposing it. Sent with the
        /// client secret, and the status pair is not updated.
        /// </summary>
        public Task<HttpResponseMessage> SendZippedLogFiles(string fileString, string fileName, out DateTime t)
        {
            HttpClient client = CreateBaseClient(useClientSecretAuth: true);

            t = DateTime.Now;
            var zipDTO = new VELVATRO.DTO.SmartSCAN.ZippedLogsFile();
            zipDTO.DeviceUniqueId = Database.DeviceUniqueID;
            zipDTO.MobilityDeviceId = Database.Instance.MobilityDeviceId;
            zipDTO.FileBytesString = fileString;
            zipDTO.SentAt = new DateTime(t.Ticks, DateTimeKind.Unspecified);
            zipDTO.SentAtUtc = t.ToUniversalTime();
            zipDTO.FileName = fileName;

            string serializedData = JsonConvert.SerializeObject(zipDTO);
            var queryString = new StringContent(serializedData, System.Text.Encoding.UTF8, "application/json");

            return client.PutAsync(_ZIPPED_LOG_FILE_URL, queryString);
        }
        #endregion

        #region Connectivity Check
        /// <summary>
        /// Checks a candidate server before it is stored, taking the URL and client token from the
        /// arguments rather than Database. Success fills ErpApiService and DeviceApiVersion. A
        /// failed status or a caught exception, including one from a body that parses to null,
        /// leaves them unset and puts a user-facing message in Error, which is assigned only on
        /// failure.
        /// </summary>
        public async Task<InitialSettings> GetSettingsAsync(string destinationURL, string clientAuthToken)
        {
            InitialSettings settings = new InitialSettings();

            try
            {
                HttpClient client = CreateTestClient(destinationURL);
                // Passes true so the token argument is used instead of
                // Database.Instance.UserAuthToken.
                this.AddSecurityHeaders(client, clientAuthToken, useClientSecretAuth: true);

                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, "api/Settings"))
                {
                    using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            string responseString = await response.Content.ReadAsStringAsync();
                            var hostInformation = JsonConvert.DeserializeObject<HostInformation>(responseString);

                            settings.ErpApiService = hostInformation.ErpApiService;
                            settings.DeviceApiVersion = hostInformation.APIVersion;
                        }
                        else
                        {
                            settings.Error = $"Failed to connect to `{destinationURL}`.{Environment.NewLine}{(string.IsNullOrEmpty(response.ReasonPhrase) ? "(Reason Unknown)" : response.ReasonPhrase)}{Environment.NewLine}{Environment.NewLine}Please try another QR code or setup URL.";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLogWriter.Instance.WriteExceptionLog($"Failed to connect to `{destinationURL}`", ex);
                settings.Error = $"Failed to connect to `{destinationURL}`.{Environment.NewLine}{ex.Message}{Environment.NewLine}'Please try another QR code or setup URL.'";
            }

            return settings;
        }


        #endregion

    }
}
