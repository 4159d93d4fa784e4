/*
 * Wraps a LicenseSpring license manager to read, check and activate the product license, and keeps
 * the latest outcome in static fields behind a lazily created singleton. The manager is built on
 * first use from encoded settings and from a key decrypted out of them plus a number. Each
 * validation method asks it for the current license and maps LicenseSpring exceptions to a
 * LicenseCheckState. CacheAndPublish stamps a result with an integrity token, stores it and raises
 * LicenseStateChanged when the passed flag flips. A watchdog task repeats the full validation and
 * publishing on a fixed interval until StopWatchdog cancels it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MelneZo.QuickCPU.Infrastructure;
using MelneZo.QuickCPU.Service.Message;
using Melnezo.Quickcpu.Infrastructure.Logging;
using Melnezo.Quickcpu.Infrastructure.Service;
using Melnezo.Quickcpu.Infrastructure.Service.Message;
using LicenseSpring;

namespace MelneZo.QuickCPU.Service
{
  /// <summary>
  /// Потокобезопасный сервис проверки лицензий с кэшированием результата и оповещением UI
  /// </summary>
  internal class AppLicenseService
  {
        /// <summary>
        /// Compared with whole days since the last check: TimeSpan.Days truncates, so 5 days 23
        /// hours stays local and 6 days triggers the remote check.
        /// </summary>
        private readonly int _verifyLicenseAfterDays = 5;

        /// <summary>
        /// Passed to LicenseSpring's ExtendedOptions in hours; 168 hours is seven days.
        /// </summary>
        private readonly uint _licenseGracePeriodInHours = 168;

        /// <summary>
        /// The constructor increments this once, so the number GetKeyData appends is one more than
        /// this initializer.
        /// </summary>
        private readonly int _keyNum = 923;
      /// <summary>
      /// Read from the string table when the instance is created. _enKeyPart and _apiKeyEn feed
      /// GetKeyData, and the remaining strings go into the LicenseSpring Configuration.
      /// </summary>
      private readonly string _enKeyPart = SmartAssembly.StringsEncoding.Strings.Get(107375796);
      private readonly string _apiKeyEn = SmartAssembly.StringsEncoding.Strings.Get(107375775);
      private readonly string _publicKey = SmartAssembly.StringsEncoding.Strings.Get(107375654);
      private readonly string _applicationName = SmartAssembly.StringsEncoding.Strings.Get(107396272);
      private readonly string _productCode = SmartAssembly.StringsEncoding.Strings.Get(107376105);
      private readonly string _salt = SmartAssembly.StringsEncoding.Strings.Get(107376096);

    private VersionManager _versionManager;
    private Logger _logger;

    /// <summary>
    /// Null until the first GetLicenseManager call, which builds it and keeps it for every later
    /// call.
    /// </summary>
    private ILicenseManager _licenseManager;
    private string _applicationVersion = string.Empty;

    /// <summary>
    /// Taken only by ValidateLicenseAsync, so the watchdog's validate-and-publish steps run one at
    /// a time. The synchronous validation methods do not take it.
    /// </summary>
    private readonly object _lockObject = new object();

    // событие об изменении статуса
    internal event EventHandler LicenseStateChanged;

    // доступна или нет лицензия
    private static volatile bool _isLicenseAvailable = false;
    /// <summary>
    /// Static and volatile, so every instance and thread reads the latest value written by
    /// CacheAndPublish without locking.
    /// </summary>
    internal static bool IsLicenseAvailable { get => _isLicenseAvailable; }

    // CancellationTokenSource для наблюдательной задачи
    private readonly CancellationTokenSource _cts = new CancellationTokenSource();
    // задача наблюдателя, если она уже запущена
    private Task _watchdogTask;

    // последний результат
    private static volatile LicenseCheckResponse _cached;
    /// <summary>
    /// Falls back to a new unsuccessful response until something has been cached, so callers never
    /// receive null.
    /// </summary>
    internal LicenseCheckResponse CachedResult 
    { 
      get => _cached ?? new LicenseCheckResponse { Success = false };
    }

    // синглтон: храним в замыкании, чтобы инициализировать один раз
    private static readonly Lazy<AppLicenseService> _lazy = new Lazy<AppLicenseService>(() => new AppLicenseService());
    /// <summary>
    /// Lazy&lt;T&gt; in its default mode runs the factory once even when several threads ask first.
    /// The constructor is internal, so other instances can still exist; they share the static flag
    /// and cache but each has its own manager, event and watchdog.
    /// </summary>
    internal static AppLicenseService Instance 
    { 
      get => _lazy.Value; 
    }

    internal AppLicenseService()
    {
      // Order matters: InitializeData reads the version through _versionManager, which
      // InitializeServices creates.
      InitializeServices();
      InitializeData();
      _keyNum++;
    }

    /// <summary>
    /// Инициализация служб необходимых для работы класса.
    /// </summary>
    private void InitializeServices()
    {
      // Список используемых служб.
      _versionManager = new VersionManager();
      _logger = new Logger();
    }

    /// <summary>
    /// Инициализация данных необходимых для работы класса.
    /// </summary>
    private void InitializeData()
    {
      _applicationVersion = _versionManager.GetApplicationVersionString();
    }

    internal ILicenseManager GetLicenseManager()
    {
      // The manager is configured once. Later calls return the same object even if the key data
      // was empty when it was built.
      if (_licenseManager == null)
      {
        var licenseManager = (ILicenseManager)null;
        Configuration configuration = new Configuration(
           GetKeyData(),
          _publicKey,
          _productCode,
          _applicationName,
          _applicationVersion,
          new ExtendedOptions()
          {
            GracePeriod = _licenseGracePeriodInHours
          }
        );
        // Set on the configuration before Initialize so the manager starts with this salt.
        configuration.CryptoProvider.Salt = _salt;

        // GetInstance returns LicenseSpring's shared manager. It is initialized with the
        // configuration and then pointed at the application's misc folder for its local data.
        licenseManager = LicenseManager.GetInstance();
        licenseManager.Initialize(configuration);
        licenseManager.DataLocation = ApplicationPath.PathToApplicationMiscFolder;

        _licenseManager = licenseManager;
      }

      return _licenseManager;
    }

    private string GetKeyData()
    {
      string keyData = string.Empty;

      // The ciphertext is the stored part, the key number and another table string joined in that
      // order, with _apiKeyEn as the second argument. On failure the error is logged and an empty
      // string is returned instead of throwing.
      var result = CryptoService.DecryptString(_enKeyPart + _keyNum.ToString() + SmartAssembly.StringsEncoding.Strings.Get(107376083), _apiKeyEn);
      if (result.Success)
      {
        keyData = result.Data;
      }
      else
      {
        _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107376062), result.Message, result.StackTrace);
      }

      return keyData;
    }

    private void CacheAndPublish(LicenseCheckResponse r, bool raiseEvent = true)
    {
      // The previous flag is read before it is overwritten, so the event fires only on a change
      // from false to true or true to false, never on repeated identical results.
      bool oldPassed = _isLicenseAvailable;

      // The token is computed from the result before the result becomes visible through the cache.
      r.Token = IntegrityProvider.ComputeToken(r);
      _cached = r;

      // Success alone is not enough. The validation methods report NoLicense and InvalidError with
      // Success true, and those leave the flag false.
      bool passed = r.Success && r.CheckState == QuickCPU.Model.LicenseCheckState.Passed;
      _isLicenseAvailable = passed;

      // Passing false updates the cache and flag silently, as the local-file path does.
      // ValidateLicenseAsync and ActivateLicenseFromKey use the default and notify subscribers.
      if (oldPassed != passed && raiseEvent)
        LicenseStateChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Возвращает информацию о лицензии.
    /// </summary>
    /// <returns></returns>
    internal GetCurrentLicenseResponse GetCurrentLicense()
    {
      // On an exception Success is false, the message and stack trace are filled and License stays
      // null.
      GetCurrentLicenseResponse result = new GetCurrentLicenseResponse();

      try
      {
        var licenseManager = GetLicenseManager();
        var license = licenseManager.CurrentLicense();
        result.License = license;
        result.Success = true;
      }
      catch (Exception ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
      }

      return result;
    }

    /// <summary>
    /// Проверяет лицензию и сохраняет результат как успешно пройденную проверку.
    /// </summary>
    /// <returns></returns>
    internal void InvalidateApplicationLicense()
    {
      try
      {
        var r = ValidateLicense();
        r.Success = true;
        r.CheckState = QuickCPU.Model.LicenseCheckState.Passed;
        _isLicenseAvailable = true;

        CacheAndPublish(r, false);
      }
      catch (Exception ex)
      {
        _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107375247), ex);
      }
    }

    /// <summary>
    /// Валидация лицензии на основании данных из файла, расположенного на локальном диске.
    /// </summary>
    /// <returns></returns>
    internal void ValidateLicenseFromLocalFile()
    {
      try
      {
        var licenseManager = GetLicenseManager();
        var license = licenseManager.CurrentLicense();

        // Both branches set Success true because the check itself ran; CheckState carries the
        // verdict.
        LicenseCheckResponse result = new LicenseCheckResponse();

        if (license != null && license.IsValid())
        {
          // Called for its exceptions only. If it throws, the catch below records UnknownError.
          license.LocalCheck();
          result.Success = true;
          result.CheckState = QuickCPU.Model.LicenseCheckState.Passed;
          result.License = license;
        }
        else
        {
          result.Success = true;
          // A null license gives NoLicense, while an existing license that fails IsValid gives
          // InvalidError.
          result.CheckState = license == null ? QuickCPU.Model.LicenseCheckState.NoLicense : QuickCPU.Model.LicenseCheckState.InvalidError;
        }
        CacheAndPublish(result, false);
      }
      catch (Exception ex)
      {
        _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107375230), ex);
        // Every exception type, including LicenseSpring's own, becomes UnknownError here. It is
        // still cached, so the shared flag drops to false.
        CacheAndPublish(new LicenseCheckResponse
        {
          Success = false,
          CheckState = QuickCPU.Model.LicenseCheckState.UnknownError
        }, false);
      }
    }

    /// <summary>
    /// Does not cache or publish; callers decide what to do with the result. The remote check runs
    /// only when the stored license is valid and its last check is old enough.
    /// </summary>
    internal LicenseCheckResponse ValidateLicense()
    {

      LicenseCheckResponse result = new LicenseCheckResponse();

      try
      {
        var licenseManager = GetLicenseManager();
        var license = licenseManager.CurrentLicense();

        if (license != null)
        {
          if (license.IsValid())
          {
            license.LocalCheck();
            result.License = license;

            // Elapsed time from the license's last check date to local now. For example, a last
            // check 7 days ago gives Days = 7, which is more than 5, so the server is contacted.
            TimeSpan timeInterval = DateTime.Now - license.LastCheckDate();
            if (timeInterval.Days > _verifyLicenseAfterDays)
            {
              // The remote check's CheckState is copied, error states included, but its Success
              // flag is not, so the outer result still ends with Success true.
              // ValidateRemoteLicense catches its own exceptions, so none of them reach the
              // catches here.
              var validateRemoteLicenseResult = ValidateRemoteLicense();
              if (validateRemoteLicenseResult.Success && validateRemoteLicenseResult.CheckState == QuickCPU.Model.LicenseCheckState.Passed)
              {
                result.CheckState = QuickCPU.Model.LicenseCheckState.Passed;
              }
              else
              {
                result.CheckState = validateRemoteLicenseResult.CheckState;
              }
            }
            else
            {
              result.CheckState = QuickCPU.Model.LicenseCheckState.Passed;
            }
          }
          else
          {
            result.License = license;
            result.CheckState = QuickCPU.Model.LicenseCheckState.InvalidError;
          }
        }
        else
        {
          result.License = null;
          result.CheckState = QuickCPU.Model.LicenseCheckState.NoLicense;
          result.Success = true;
        }

        // Reached on every path that did not throw, so Success means the check completed, not that
        // it passed.
        result.Success = true;
      }
      catch (LicenseStateException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.DisabledError;
      }
      catch (SignatureMismatchException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.SignatureMismatchError;
      }
      catch (LicenseServerException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.ServerError;
      }
      catch (ApiKeyException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.ApiKeyError;
      }
      catch (NetworkException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.NetworkError;
      }
      catch (DeviceNotLicensedException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.DeviceNotLicensedError;
      }
      catch (DateTimeCheatingException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.DateTimeTamperError;
      }
      catch (Exception ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.UnknownError;
      }

      return result;
    }

    /// <summary>
    /// Runs on the thread pool. The token only prevents a start that has not happened yet, because
    /// ValidateLicense does not observe it. If cancellation comes first, awaiting the task throws
    /// an OperationCanceledException.
    /// </summary>
    internal Task<LicenseCheckResponse> ValidateLicenseAsync(CancellationToken ct) =>
        Task.Run(() =>
        {
          lock (_lockObject) 
          {
            var r = ValidateLicense();
            // Published inside the lock, so the cache and flag match the order in which
            // validations finish.
            CacheAndPublish(r);
            return r;
          }
        }, ct);

    /// <summary>
    /// Выполняет проверку (валидацию) лицензии по данным из локального файла.
    /// </summary>
    internal LicenseCheckResponse ValidateLocalLicense()
    {
      // Same mapping as ValidateLicense without the age-based server check, and nothing is cached.
      LicenseCheckResponse result = new LicenseCheckResponse();

      try
      {
        var licenseManager = GetLicenseManager();
        var license = licenseManager.CurrentLicense();

        if (license != null)
        {
          if (license.IsValid())
          {
            license.LocalCheck();
            result.License = license;
            result.CheckState = QuickCPU.Model.LicenseCheckState.Passed;
          }
          else
          {
            result.License = license;
            result.CheckState = QuickCPU.Model.LicenseCheckState.InvalidError;
          }
        }
        else
        {
          result.License = null;
          result.CheckState = QuickCPU.Model.LicenseCheckState.NoLicense;
        }

        result.Success = true;
      }
      catch (LicenseStateException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.DisabledError;
      }
      catch (SignatureMismatchException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.SignatureMismatchError;
      }
      catch (LicenseServerException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.ServerError;
      }
      catch (ApiKeyException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.ApiKeyError;
      }
      catch (NetworkException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.NetworkError;
      }
      catch (DeviceNotLicensedException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.DeviceNotLicensedError;
      }
      catch (DateTimeCheatingException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.DateTimeTamperError;
      }
      catch (Exception ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.UnknownError;
      }

      return result;
    }

    /// <summary>
    /// Uses Check instead of LocalCheck. A valid license that passes is reported as Passed, and
    /// failures arrive through the exception mapping below. Nothing is cached.
    /// </summary>
    internal LicenseCheckResponse ValidateRemoteLicense()
    {
      LicenseCheckResponse result = new LicenseCheckResponse();

      try
      {
        var licenseManager = GetLicenseManager();
        var license = licenseManager.CurrentLicense();

        if (license != null)
        {
          if (license.IsValid())
          {
            license.Check();
            result.License = license;
            result.CheckState = QuickCPU.Model.LicenseCheckState.Passed;
          }
          else
          {
            result.License = license;
            result.CheckState = QuickCPU.Model.LicenseCheckState.InvalidError;
          }
        }
        else
        {
          result.License = null;
          result.CheckState = QuickCPU.Model.LicenseCheckState.NoLicense;
        }

        result.Success = true;
      }
      catch (LicenseStateException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.DisabledError;
      }
      catch (SignatureMismatchException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.SignatureMismatchError;
      }
      catch (LicenseServerException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.ServerError;
      }
      catch (ApiKeyException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.ApiKeyError;
      }
      catch (NetworkException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.NetworkError;
      }
      catch (DeviceNotLicensedException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.DeviceNotLicensedError;
      }
      catch (DateTimeCheatingException ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.DateTimeTamperError;
      }
      catch (Exception ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
        result.CheckState = QuickCPU.Model.LicenseCheckState.UnknownError;
      }

      return result;
    }

    /// <summary>
    /// Активация лицензии по ключу.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    internal ActivateLicenseFromKeyResponse ActivateLicenseFromKey(string key)
    {
      ActivateLicenseFromKeyResponse result = new ActivateLicenseFromKeyResponse();

      try
      {
        ILicense license;
        // A null or empty key throws ArgumentNullException, which the catch turns into a failed
        // response. A whitespace key is passed on to LicenseID.FromKey.
        if (key != null && key != string.Empty)
        {
          var licenseManager = GetLicenseManager();
          var licenseId = LicenseID.FromKey(key);
          license = licenseManager.ActivateLicense(licenseId);
          // Only a license that passes IsValid is cached and published. An invalid one is still
          // returned in result.License, but with Success false and a message from the string
          // table.
          if (license.IsValid())
          {
            var validateResult = new LicenseCheckResponse
            {
              Success = true,
              CheckState = QuickCPU.Model.LicenseCheckState.Passed,
              License = license
            };
            // Uses the default raiseEvent, so subscribers hear about a flip to passed immediately
            // after activation.
            CacheAndPublish(validateResult);
            result.Success = true;
          }
          else
          {
            result.Success = false;
            result.Message = SmartAssembly.StringsEncoding.Strings.Get(107375112);
          }
        }
        else
        {
          throw new ArgumentNullException(SmartAssembly.StringsEncoding.Strings.Get(107375145));
        }
        // Set for both the valid and the invalid outcome; it is skipped only when an exception
        // jumps to the catch.
        result.License = license;
      }
      catch (Exception ex)
      {
        result.Success = false;
        result.Message = ex.Message;
        result.StackTrace = ex.StackTrace;
      }

      return result;
    }

    /// <summary>
    /// Возвращает описание состояния лицензии.
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    private string GetLicenseCheckStateDescription(QuickCPU.Model.LicenseCheckState state)
    {
      // The default is assigned before the switch, so states with no case, and any exception
      // during the lookup, return it.
      string result = SmartAssembly.StringsEncoding.Strings.Get(107375599); //"лицензия недоступна или проверена с ошибкой, повторите проверку";

      try
      {
        switch (state)
        {
          default:
            result = SmartAssembly.StringsEncoding.Strings.Get(107375599); //"лицензия недоступна или проверена с ошибкой, повторите проверку";
            break;

          case QuickCPU.Model.LicenseCheckState.Passed:
            result = SmartAssembly.StringsEncoding.Strings.Get(107375558); //"лицензия успешно проверена";
            break;

          case QuickCPU.Model.LicenseCheckState.NoLicense:
            result = SmartAssembly.StringsEncoding.Strings.Get(107375549); //"лицензия отсутствует";
            break;

          case QuickCPU.Model.LicenseCheckState.InactiveError:
            result = SmartAssembly.StringsEncoding.Strings.Get(107375488); //"лицензия неактивна";
            break;

          case QuickCPU.Model.LicenseCheckState.DisabledError:
            result = SmartAssembly.StringsEncoding.Strings.Get(107375487); //"лицензия отключена";
            break;

          case QuickCPU.Model.LicenseCheckState.ExpiredError:
            result = SmartAssembly.StringsEncoding.Strings.Get(107375454); //"срок действия лицензии истек";
            break;

          case QuickCPU.Model.LicenseCheckState.ProductMismatchError:
            result = SmartAssembly.StringsEncoding.Strings.Get(107375421); //"продукт в лицензии, и продукт проверяемый на действительность - не совпадают";
            break;

          case QuickCPU.Model.LicenseCheckState.DeviceNotLicensedError:
            result = SmartAssembly.StringsEncoding.Strings.Get(107374824); //"лицензия предназначена для другого устройства";
            break;

          case QuickCPU.Model.LicenseCheckState.DateTimeTamperError:
            result = SmartAssembly.StringsEncoding.Strings.Get(107374787); //"в системе обнаружена попытка обхода начала отсчета срока действия лицензии";
            break;

          case QuickCPU.Model.LicenseCheckState.SignatureMismatchError:
            result = SmartAssembly.StringsEncoding.Strings.Get(107374787); //"в системе обнаружена попытка обхода начала отсчета срока действия лицензии";
            break;

          case QuickCPU.Model.LicenseCheckState.MaxFloatingReachedError:
            result = SmartAssembly.StringsEncoding.Strings.Get(107374778); //"достигнуто максимальное количество устройств, которые подключены одновременно";
            break;

          case QuickCPU.Model.LicenseCheckState.ServerError:
            result = SmartAssembly.StringsEncoding.Strings.Get(107374701); //"сервер активации не отвечает";
            break;

          case QuickCPU.Model.LicenseCheckState.NetworkError:
            result = SmartAssembly.StringsEncoding.Strings.Get(107374716); //"устройство не может подключиться к серверу активации";
            break;

          case QuickCPU.Model.LicenseCheckState.ApiKeyError:
            result = SmartAssembly.StringsEncoding.Strings.Get(107374663); //"неверный или несуществующий ApiKey";
            break;

          case QuickCPU.Model.LicenseCheckState.InvalidError:
            result = SmartAssembly.StringsEncoding.Strings.Get(107374682); //"лицензия невалидна";
            break;

          case QuickCPU.Model.LicenseCheckState.InstallFileError:
            result = SmartAssembly.StringsEncoding.Strings.Get(107374649); //"ошибка прочтения файла с лицензией";
            break;

          case QuickCPU.Model.LicenseCheckState.UnknownError:
            result = SmartAssembly.StringsEncoding.Strings.Get(107374600); // Неизвестная ошибка
            break;

        }
      }
      catch (Exception ex)
      {
        _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107375047), ex);
      }

      return result;
    }

    // метод остановки наблюдательной задачи
    internal void StopWatchdog() => _cts.Cancel();

    /// <summary>
    /// Запускает долгоживущую задачу‑наблюдателя, если она ещё не запущена.
    /// </summary>
    internal void StartWatchdog(TimeSpan interval)
    {
      // если задача уже есть — выходим
      if (_watchdogTask != null) return;

      // The first validation runs immediately, and each later one runs after a full interval has
      // passed since the previous one finished.
      _watchdogTask = Task.Run(async () =>
      {
        while (!_cts.IsCancellationRequested)
        {
          try
          {
            // AppLicenseService.IsLicenseAvailable возвращает кэшированный результат потокобезопасно
            await ValidateLicenseAsync(_cts.Token); // обновит CachedResult + LicenseStateChanged
            // при отмене задачи будем вызывать _cts.Cancel()
          }
          catch (OperationCanceledException) { }
          catch(Exception ex)
          {
              // Errors other than cancellation are logged and the loop goes on to its next wait.
              _logger.Error(SmartAssembly.StringsEncoding.Strings.Get(107205799), ex);
          }

          // Cancelling during the wait throws OperationCanceledException outside the try, which
          // ends the task as cancelled. The loop condition covers a cancel that arrives while a
          // validation is running.
          await Task.Delay(interval, _cts.Token);
        }
      }, _cts.Token);
    }
  }
}
