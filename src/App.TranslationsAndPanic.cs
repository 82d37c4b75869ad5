/*
 * Keeps two App tasks, each reporting success as a bool and turning a thrown exception into false.
 * One fetches language translations changed since the newest locally stored date and upserts them
 * by ID into the local database. The other sends a panic alert to the web service, carrying the
 * device's coordinates, a reverse-geocoded address and a state code found from that address.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using static MivaRio.AppGlobals;
using static MivaRio.GlobalDatabase;
using Xamarin.Forms.Maps;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;
using Plugin.DeviceInfo;
using Plugin.Connectivity;
using Newtonsoft.Json.Bson;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System.Globalization;
namespace MivaRio
{
public partial class App : Application
{
private async Task<bool> SyncDataLanguageTranslate()
{
GALVONEXResult jsonObject = new GALVONEXResult();
GALVONEXParamsLastUpdate jsonParam = new GALVONEXParamsLastUpdate();
// The newest stored translation date, in invariant yyyy/MM/dd form, tells the service which
// records to return.
jsonParam.LastUpdate = GL_LANGUAGE_TRANSLATE_GET_DATE_MAX().ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
string JSONDATA = JsonConvert.SerializeObject(jsonParam);
WebService webService = new WebService();
try
{
jsonObject = await webService.Result<GALVONEXResult>(WebService.VSPApiService.GetLanguageTranslate, JSONDATA);
if (jsonObject.status == null)
{
return false;
}
// A non-null status other than "true" skips the save loop and still reaches the final return true.
if (jsonObject.status == "true")
{
IList<GALVONEXDataLangaugeTranslate> response = JsonConvert.DeserializeObject<IList<GALVONEXDataLangaugeTranslate>>(jsonObject.result.ToString());
foreach (GALVONEXDataLangaugeTranslate rec in response)
{
// Each record with a known ID is updated in place; any other record becomes a new row.
GlobalDatabase.GL_LANGUAGE_TRANSLATE filter = GL_LANGUAGE_TRANSLATE_GET(rec.ID);
if (filter == null)
filter = new GlobalDatabase.GL_LANGUAGE_TRANSLATE();
AppGlobals.PropertyMatcher<GALVONEXDataLangaugeTranslate, GlobalDatabase.GL_LANGUAGE_TRANSLATE>.GenerateMatchedObject(rec, filter);
// Stamps the device's local time on every saved row.
filter.AUD_ACTION_DATE = DateTime.Now;
GL_LANGUAGE_TRANSLATE_SAVE(filter);
}
}
}
catch (System.Exception ex)
{
return false;
}
return true;
}
public static async Task<bool> SendPanic()
{
// Offline devices give up at once, before any location or geocoding work.
if (!CrossConnectivity.Current.IsConnected)
{
return false;
}
if (GLOBAL_INFO.PHONE_MODEL == null)
{
return false;
}
// An empty latitude triggers a location refresh; with none after it the panic is not sent.
if (string.IsNullOrEmpty(Latitude))
{
await UpdateLocation();
}
if (string.IsNullOrEmpty(Latitude))
{
return false;
}
Geocoder geoCoder = new Geocoder();
Position position = new Position(double.Parse(Latitude), double.Parse(Longitude));
// With no geocoder result, or a failed lookup, the address is null, and the state lookup and
// message receive that null.
string address = null;
try
{
IEnumerable<string> possibleAddresses = await geoCoder.GetAddressesForPositionAsync(position);
address = possibleAddresses.FirstOrDefault();
}
catch (Exception)
{
}
// The state code is looked up by keyword from the geocoded address.
string c = GL_STATE_BY_GET_KEYWORD(address);
GALVONEXResult jsonObject = new GALVONEXResult();
GALVONEXParamsSendTransaction jsonParam = new GALVONEXParamsSendTransaction();
jsonParam.platform = App_OS;
jsonParam.code = c;
jsonParam.latitute = Latitude;
jsonParam.logitude = Longitude;
jsonParam.message = "Minta bantuan segera. Tempat kejadian : " + address + " [ Latitud : " + Latitude + " , Longitud : " + Longitude + " ]";
jsonParam.address = address;
// The member ID sent is the decrypted GLOBAL_INFO.PASSWORD value.
jsonParam.memberid = Encryption2020.psDecrypt(GLOBAL_INFO.PASSWORD);
string JSONDATA = JsonConvert.SerializeObject(jsonParam);
WebService webService = new WebService();
// True only when the service took the panic, so that a caller can tell the user.
try
{
jsonObject = await webService.Result<GALVONEXResult>(WebService.VSPApiService.sendPanic, JSONDATA);
if (jsonObject.status == null)
{
return false;
}
if (jsonObject.status == "true")
{
return true;
}
}
catch (Exception ex)
{
// A failed call is written to the console and ends in false.
Console.WriteLine(ex.ToString());
}
return false;
}
}
}
