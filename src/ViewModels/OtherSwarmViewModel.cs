/*
 * Collects a report of another swarm: notifier name, telephone, description, an optional photo and
 * two post codes, one for the swarm's location and one for its destination. Each post code can be
 * typed or filled by a location command, which reads the device position, turns it into a postal
 * code by reverse geocoding and locks the field; pressing the same command again clears it. The
 * post code getters validate the text on every read and set the error flags that SaveCommand
 * checks. SaveCommand validates the form, sends the report with any captured coordinates, and goes
 * back on success.
 */
using rentaLix.ServiceConfiguration;
using rentaLix.Helpers;
using rentaLix.GlobalPopUpAndLoading;
using Microsoft.Maui.Graphics;
using System.Text.RegularExpressions;
using Microsoft.Maui.Devices.Sensors;
using rentaLix.LocalDataHelper;
using rentaLix.Model;
using Mopups.Services;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using AppResource = fentaTo.AppResource;

namespace rentaLix.ViewModels;
public class OtherSwarmViewModel : ViewModelBase
{
    public OtherSwarmViewModel(INavigationService navigationService) : base(navigationService)
    {
        
    }
    #region Get/Set Methods
    /// <summary>
    /// Device position for the location field as decimal latitude and longitude; null until
    /// LocationCommand succeeds, and null again after it is toggled off.
    /// </summary>
    private Tuple<decimal, decimal> Location;

    /// <summary>
    /// Photo bytes from CameraCommand; null when no picture was taken, and sent as they are.
    /// </summary>
    public byte[] ImageBytes { get; private set; }

    private bool _IsPostCodeDesti;
    public bool IsPostCodeDesti
    {
        get { return _IsPostCodeDesti; }
        set { SetProperty(ref _IsPostCodeDesti, value); }
    }

    private string _PostCodeDestiMessage;
    public string PostCodeDestiMessage
    {
        get { return _PostCodeDestiMessage; }
        set { SetProperty(ref _PostCodeDestiMessage, value); }
    }

    private string _PostCodeMessage;
    public string PostCodeMessage
    {
        get { return _PostCodeMessage; }
        set { SetProperty(ref _PostCodeMessage, value); }
    }

    private bool _IsPostCode;
    public bool IsPostCode
    {
        get { return _IsPostCode; }
        set { SetProperty(ref _IsPostCode, value); }
    }

    private string _PostCode;
    public string PostCode
    {
        // Validation runs on every read. Non-blank text made only of letters, digits, spaces and
        // apostrophes clears IsPostCode, and anything else sets it along with the message. For
        // example, "AB1 2CD" passes and "AB1-2CD" fails. Blank text leaves the flag as it was.
        get
        {
            if (_PostCode != null && !string.IsNullOrWhiteSpace(_PostCode) && !string.IsNullOrEmpty(_PostCode))
            {
                if (Regex.IsMatch(_PostCode, @"^[' '0-9a-zA-Z]+$"))
                {
                    IsPostCode = false;
                }
                else
                {
                    IsPostCode = true;
                    PostCodeMessage = AppResource.AppResources.PleaseEnterValidPostCode;
                }
            }
            return _PostCode;
        }
        set
        {
            SetProperty(ref _PostCode, value);
        }
    }

    private bool _IsImage;
    public bool IsImage
    {
        get { return _IsImage; }
        set { SetProperty(ref _IsImage, value); }
    }


    /// <summary>
    /// Destination counterpart of Location, set by DestinationCommand.
    /// </summary>
    private Tuple<decimal, decimal> DestinationLocation;
    private string _DestinationPostCode;
    public string DestinationPostCode
    {
        // Same read-time validation as PostCode, but it drives IsPostCodeDesti and
        // PostCodeDestiMessage.
        get
        {
            if (_DestinationPostCode != null && !string.IsNullOrWhiteSpace(_DestinationPostCode) && !string.IsNullOrEmpty(_DestinationPostCode))
            {
                if (Regex.IsMatch(_DestinationPostCode, @"^[' '0-9a-zA-Z]+$"))
                {
                    IsPostCodeDesti = false;
                }
                else
                {
                    IsPostCodeDesti = true;
                    PostCodeDestiMessage = AppResource.AppResources.PleaseEnterValidPostCode;
                }
            }
            return _DestinationPostCode;
        }
        set
        {
            SetProperty(ref _DestinationPostCode, value);
        }
    }

    /// <summary>
    /// Set false when LocationCommand fills PostCode and true again when that post code is cleared.
    /// </summary>
    private bool _PostCodeIconEnable = true;
    public bool PostCodeIconEnable
    {
        get { return _PostCodeIconEnable; }
        set { SetProperty(ref _PostCodeIconEnable, value); }
    }

    /// <summary>
    /// Destination counterpart of PostCodeIconEnable, switched by DestinationCommand.
    /// </summary>
    private bool _DPostCodeIconEnable = true;
    public bool DPostCodeIconEnable
    {
        get { return _DPostCodeIconEnable; }
        set { SetProperty(ref _DPostCodeIconEnable, value); }
    }

    private string _Name;
    public string Name
    {
        get { return _Name; }
        set { SetProperty(ref _Name, value); }
    }

    private string _Description;
    public string Description
    {
        get { return _Description; }
        set { SetProperty(ref _Description, value); }
    }

    private string _Telephone;
    public string Telephone
    {
        get { return _Telephone; }
        set { SetProperty(ref _Telephone, value); }
    }

    private string _Dob = DateTime.Now.ToString("dd MMMM yyyy");
    public string Dob
    {
        get { return _Dob; }
        set { SetProperty(ref _Dob, value); }
    }

    /// <summary>
    /// The color also records state: gray means no location is captured, so LocationCommand fetches
    /// one; green means one is captured, so the next press clears it.
    /// </summary>
    private string _LButtonColor = Colors.Gray.ToHex();
    public string LButtonColor
    {
        get { return _LButtonColor; }
        set { SetProperty(ref _LButtonColor, value); }
    }

    /// <summary>
    /// Same gray or green state for DestinationCommand.
    /// </summary>
    private string _DButtonColor = Colors.Gray.ToHex();
    public string DButtonColor
    {
        get { return _DButtonColor; }
        set { SetProperty(ref _DButtonColor, value); }
    }
    private bool _IsLocation;
    public bool IsLocation
    {
        get { return _IsLocation; }
        set { SetProperty(ref _IsLocation, value); }
    }


    private bool _IsDLocation;
    public bool IsDLocation
    {
        get { return _IsDLocation; }
        set { SetProperty(ref _IsDLocation, value); }
    }
    #endregion

    #region Command Methods
    public DelegateCommand CameraCommand => new DelegateCommand(async () =>
    {
        Tuple<byte[], ImageSource> tuple = await CommanHelper.CameraService();
        // A null result keeps any earlier photo and leaves IsImage unchanged.
        if (tuple == null)
        {
            return;
        }
        else
        {
            ImageBytes = tuple.Item1;
            IsImage = true;
        }
    });

    public DelegateCommand LocationCommand => new DelegateCommand(async () =>
    {
        try
        {
            IsBusy = true;
            LoadingText = AppResource.AppResources.GettingLocation;
            // The button color decides the action: gray fetches a location, and green clears it.
            if (LButtonColor == Colors.Gray.ToHex())
            {
                LoadingText = AppResource.AppResources.GettingLocation;
                Location = await CommanHelper.GetLocationService(false);
                // With no position, the command stops without a message; the finally block still
                // clears IsBusy.
                if (Location == null)
                {
                    return;
                }
                var placemarks = await Geocoding.GetPlacemarksAsync(new Location()
                {
                    Latitude = Convert.ToDouble( Location.Item1),
                    Longitude = Convert.ToDouble(Location.Item2),
                });
                // A null placemark list shows a failure alert; otherwise the first placemark's
                // postal code fills the field.
                if (placemarks == null)
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Failed, AppResource.AppResources.UnableTogetPostal));
                    return;
                }
                PostCode = placemarks?.FirstOrDefault().PostalCode;
                // Turning green locks the post code field and marks the location as captured for
                // the next press.
                LButtonColor = Colors.Green.ToHex();
                IsLocation = true;
                PostCodeIconEnable = false;
            }
            else
            {
                // Second press: clears the post code, coordinates and flags so the field can be
                // typed again.
                PostCode =string.Empty;
                Location = null;
                PostCodeIconEnable = true;
                LButtonColor = Colors.Gray.ToHex();
                IsLocation = false;
            }
        }
        catch (Exception ex)
        {
        }
        finally
        {
            IsBusy = false;
        }
    });

    /// <summary>
    /// Same toggle as LocationCommand, applied to the destination fields.
    /// </summary>
    public DelegateCommand DestinationCommand => new DelegateCommand(async () =>
    {
        try
        {
            IsBusy = true;
            LoadingText = AppResource.AppResources.GettingLocation;
            if (DButtonColor == Colors.Gray.ToHex())
            {
                LoadingText = AppResource.AppResources.GettingLocation;
                DestinationLocation = await CommanHelper.GetLocationService(false);
                if (DestinationLocation == null)
                {
                    return;
                }
                var placemarks = await Geocoding.GetPlacemarksAsync(new Location()
                {
                    Latitude = Convert.ToDouble(DestinationLocation.Item1),
                    Longitude = Convert.ToDouble(DestinationLocation.Item2),
                });
                if (placemarks == null)
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Failed, AppResource.AppResources.UnableTogetPostal));
                    return;
                }
                DestinationPostCode = placemarks?.FirstOrDefault().PostalCode;
                DButtonColor = Colors.Green.ToHex();
                DPostCodeIconEnable = false;
                IsDLocation = true;
            }
            else
            {
                DestinationPostCode =string.Empty;
                DestinationLocation = null;
                DPostCodeIconEnable = true;
                DButtonColor = Colors.Gray.ToHex();
                IsDLocation = false;
            }
        }
        catch (Exception ex)
        {
        }
        finally
        {
            IsBusy = false;
        }
    });

    /// <summary>
    /// Opens the captured position in the device's map app; OpenAsync is not awaited.
    /// </summary>
    public DelegateCommand LOpenLocationCommand => new DelegateCommand(() =>
    {
        Map.Default.OpenAsync(new Location()
        {
            Latitude = Convert.ToDouble(Location.Item1),
            Longitude = Convert.ToDouble(Location.Item2),
        });
    });
    public DelegateCommand DOpenLocationCommand => new DelegateCommand(() =>
    {
        Map.Default.OpenAsync(new Location()
        {
            Latitude = Convert.ToDouble(DestinationLocation.Item1),
            Longitude = Convert.ToDouble(DestinationLocation.Item2),
        });
    });

    /// <summary>
    /// Checks run in order: telephone length first, then blank post codes are flagged, then both
    /// post code flags, including those set by the getters, are checked together.
    /// </summary>
    public DelegateCommand SaveCommand => new DelegateCommand(async () =>
    {
        try
        {
            if (!string.IsNullOrEmpty(Telephone))
            {
                // An entered telephone must be 7 to 12 characters long; for example, 10 digits
                // passes and 6 fails. An empty telephone is allowed.
                if (Telephone?.Length != 7 && Telephone?.Length != 8 && Telephone?.Length != 9 && Telephone?.Length != 10 && Telephone?.Length != 11 && Telephone?.Length != 12)
                {
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, AppResource.AppResources.PleaseentervalidTelephone));
                    return;
                }
            }
            // Blank post codes are flagged here because the getters only validate non-blank text;
            // reading PostCode here also runs its validation.
            if (string.IsNullOrEmpty(PostCode))
            {
                IsPostCode = true;
            }
            if (string.IsNullOrEmpty(DestinationPostCode))
            {
                IsPostCodeDesti = true;
            }
            if (IsPostCode || IsPostCodeDesti)
            {
                return;
            }
            else
            {
                OtherSwarmsModel otherSwarmsModel = new OtherSwarmsModel();
                otherSwarmsModel.Date = DateTime.Now;
                otherSwarmsModel.NameOfNotifier = Name;
                otherSwarmsModel.TelephoneNumber = Telephone;
                otherSwarmsModel.CreatedBy = CommanDetails.UserID;
                otherSwarmsModel.Picture = ImageBytes;
                otherSwarmsModel.Description = Description;
                otherSwarmsModel.Location = PostCode;
                otherSwarmsModel.Destination = DestinationPostCode;
                // Coordinates are sent only for post codes filled from the device location; typed
                // post codes are sent without them.
                if(Location != null )
                {
                    otherSwarmsModel.Lolat=Convert.ToDouble(Location.Item1);
                    otherSwarmsModel.Lolong=Convert.ToDouble(Location.Item2);
                }
                if(DestinationLocation != null )
                {
                    otherSwarmsModel.Delat=Convert.ToDouble(DestinationLocation.Item1);
                    otherSwarmsModel.Delong=Convert.ToDouble(DestinationLocation.Item2);
                }
                IsBusy = true;
                LoadingText =AppResource.AppResources.Pleasewait;
                var response = await ApiCall.OtherSwarms(otherSwarmsModel);
                IsBusy = false;
                if (response.IsSuccess)
                {
                    // Navigation back happens before the confirmation toast is shown.
                    await NavigationPage.GoBackAsync();
                    var cts = new CancellationTokenSource();
                    await Toast.Make(AppResource.AppResources.OtherSwarmsdetails, ToastDuration.Short).Show(cts.Token);
                }
                else
                {
                    // On failure the server message is shown and the form keeps its values.
                    await MopupService.Instance.PushAsync(new AlertPop_Up(AppResource.AppResources.Alert, response.ErrorMessage));
                }
            }
        }
        catch (Exception ex)
        {
        }
        finally
        {
            IsBusy = false;
        }
    });
    #endregion
}
