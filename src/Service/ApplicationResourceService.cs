/*
 * Sets up the application's local database file. The constructor resolves the local application
 * data, company and data folder paths. InitializeAppDatabaseFile then creates an empty file at the
 * database path and asks the resource management service to extract the embedded database resource
 * into it. A failure at either step, exceptions included, comes back as a response with Success
 * false and the message and stack trace, instead of being thrown. A separate check reports whether
 * the database file is already present, so callers can decide whether initialization is needed.
 */
using MelneZo.QuickCPU.Infrastructure;
using Processor.Management.SystemResources;
using Processor.Management.SystemResources.Message;
using MelneZo.QuickCPU.Service.Message;
using System;
using System.IO;

namespace MelneZo.QuickCPU.Service
{
    class ApplicationResourceService
    {
        /// <summary>
        /// Created in the constructor before any path is computed, and used for both the folder
        /// checks and the resource extraction.
        /// </summary>
        private ResourceManagementService _resourceManagementService;

        //Resource file
        private const string _appDatabaseFileName = "qcappdb.db";
        private readonly string _appLocalCompanyFolderName;
        private const string _appLocalDataFolderName = "Data";

        //Strings
        private string _appLocalFolderPath;
        private string _appLocalCompanyFolderPath;
        private string _appLocalDataFolderPath;
        private string _appDatabaseFilePath;

        public ApplicationResourceService()
        {
            // Must be assigned before InitializePathData runs, because that method combines it
            // into the company folder path.
            _appLocalCompanyFolderName = ApplicationPath.CompanyFolderName;
            InitializeServices();
            InitializePathData();
        }


        private void InitializeServices()
        {
            _resourceManagementService = new ResourceManagementService();
        }

        private void InitializePathData()
        {
            _appLocalFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            _appLocalCompanyFolderPath = Path.Combine(_appLocalFolderPath, _appLocalCompanyFolderName);
            // The data folder and database file paths come from ApplicationPath rather than being
            // built from the folder path above.
            _appLocalDataFolderPath = ApplicationPath.PathToApplicationDataFolder;
            _appDatabaseFilePath = ApplicationPath.PathToApplicationDatabaseFile;
        }

        /// <summary>
        /// Succeeds only when the local application data folder resolves to a non-empty path and
        /// both the company and data folders pass DirectoryExists. The company folder is checked
        /// first, so the data folder is never checked if that check fails.
        /// </summary>
        private CreateFileResourceResponse CreateApplicationDatabaseFile()
        {
            CreateFileResourceResponse response = new CreateFileResourceResponse();
            response.Success = true;
            try
            {
                //First check what base folders exist in the system
                if (!string.IsNullOrEmpty(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)) && _resourceManagementService.DirectoryExists(_appLocalCompanyFolderPath, true) && _resourceManagementService.DirectoryExists(_appLocalDataFolderPath, true))
                {
                    //At this point, we can assume that user has has access to the LocalApplicationData folder and that he has the appropriate folders
                    //Create an empty database file
                    using (File.Create(_appDatabaseFilePath))
                    {
                        // File.Create has already truncated any existing file at this path to zero
                        // length. Leaving the using block closes the handle, so the file is not
                        // held open when the extraction step writes to it.
                        response.ResourceFilePath = _appDatabaseFilePath;
                        return response;
                    }
                }
                response.Success = false;
                response.Message = "Unable to locate the application data folder";                
                return response;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.Message = ex.Message;
                response.StackTrace = ex.StackTrace;
                return response;
            }
            response.Success = false;
            response.Message = "Unable to locate the application data folder";
            return response;
        }

        /// <summary>
        /// Runs creation and then extraction, in that order. FilePath is set only when both
        /// succeed, so a caller should read it only when Success is true.
        /// </summary>
        public InitializeResourceFileResponse InitializeAppDatabaseFile()
        {
            InitializeResourceFileResponse response = new InitializeResourceFileResponse();
            try
            {
                CreateFileResourceResponse createAppDatabaseFile = CreateApplicationDatabaseFile();
                if (createAppDatabaseFile.Success)
                {
                    // Writes the embedded database resource into the empty file that was just
                    // created, using the path reported by the creation step.
                    ExtractFileResourceResponse extractAppDatabaseFile = _resourceManagementService.ExtractFileResource(createAppDatabaseFile.ResourceFilePath, ApplicationResource.ApplicationDatabase);
                    if (extractAppDatabaseFile.Success)
                    {
                        response.Success = true;
                        response.FilePath = createAppDatabaseFile.ResourceFilePath;
                        return response;

                    }
                    response.Message = extractAppDatabaseFile.Message;
                    response.StackTrace = extractAppDatabaseFile.StackTrace;
                    response.Success = false;                    
                }
                else
                {
                    response.Message = createAppDatabaseFile.Message;
                    response.StackTrace = createAppDatabaseFile.StackTrace;
                    response.Success = false;                 
                }             
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.Message = ex.Message;
                response.StackTrace = ex.StackTrace;
            }
            return response;
        }

        public bool IntelSettingDatabaseFileExists()
        {           
            try
            {
                // Any exception from the check is swallowed and reported as false, the same result
                // as a missing file.
                if (File.Exists(_appDatabaseFilePath))
                {
                    return true;                    
                }
            }           
            catch (Exception)
            {               
            }
            return false;
        }
    }
}
