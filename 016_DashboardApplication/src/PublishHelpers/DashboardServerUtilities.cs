namespace DashboardApplication.PublishHelpers
{
    using DashboardApplication.CustomControls;
    using DashboardApplication.Localization;
    using DashboardApplication.Model.Common;
    using Newtonsoft.Json;
    using Syncfusion.DashboardDesigner.Security;
    using Syncfusion.DashboardDesigner.Security.Model;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Net;
    using System.Windows;

    /// <summary>
    /// Expose the properties and methods used for publishing the dashboard.
    /// </summary>
    public static class DashboardServerUtilities
    {
        #region Fields

        /// <summary>
        /// Holds to the user manager instance.
        /// </summary>
        private static UserManager _manager = UserHandler.Manager;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets the details of the user category.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static EntityData<ApiItemDetail> AllCategories(UserManager user = null)
        {
            // Every public member below follows one pattern: a WebException that carries an HTTP
            // response has its body parsed as JSON, or kept as text when it is not JSON, logged
            // and shown in an alert, then a fallback
            // value is returned; a WebException without a response, such as a timeout or a refused
            // connection, is not logged or shown and only yields the fallback.
            try
            {
                // The manager captured when this class was first used is checked even when a
                // separate user is passed, so with no captured manager the result is null although
                // the passed user could have answered.
                return _manager != null ? user != null ? user.AllCategories() : _manager.AllCategories() : null;
            }
            catch (WebException webEx)
            {
                // A WebException raised before any reply arrives has a null Response, so this
                // check is what lets connection failures fall through to the null result without
                // an alert.
                if (webEx.Response as HttpWebResponse != null)
                {
                    // The deserialized value is dynamic, so the AlertBox.Show overload used below
                    // is picked at run time from whatever JSON shape the server returned.
                    dynamic output = ReadErrorBody(webEx);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webEx);
#pragma warning disable S2228 // Console logging should not be used
                        AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        // Rethrowing here keeps the original stack of a failure inside logging or
                        // the alert; such a failure leaves this method instead of returning null.
                        throw;
                    }
                }

                // Null means either no manager or a failed call, so callers cannot tell an empty
                // answer from an error.
                return null;
            }
        }

        /// <summary>
        /// Gets the categories of the user.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static List<ItemDetail> CreatePermissionCategories
        {
            get
            {
                try
                {
                    // Each read of this property asks the manager again, so repeated reads may
                    // reach the server each time and may each show an alert on failure.
                    return _manager != null ? _manager.CreatePermissionCategories : null;
                }
                catch (WebException webException)
                {
                    if (webException.Response as HttpWebResponse != null)
                    {
                        dynamic output = ReadErrorBody(webException);
                        try
                        {
                            ExceptionLog.WriteExceptionLog(exception: webException);
#pragma warning disable S2228 // Console logging should not be used
                            AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the system settings.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static ItemResponse SystemSettings
        {
            get
            {
                try
                {
                    // Null here covers both an absent manager and a failed request; callers
                    // reading settings must guard every member access.
                    return _manager != null ? _manager.SystemSettings : null;
                }
                catch (WebException webException)
                {
                    if (webException.Response as HttpWebResponse != null)
                    {
                        dynamic output = ReadErrorBody(webException);
                        try
                        {
                            ExceptionLog.WriteExceptionLog(exception: webException);
#pragma warning disable S2228 // Console logging should not be used
                            AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }

                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the details of the user.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static ApiUserDetail UserDetails
        {
            get
            {
                try
                {
                    // The user details come from the manager captured at type initialization, not
                    // from any user passed elsewhere.
                    return _manager != null ? _manager.UserManagerDetails : null;
                }
                catch (WebException webEx)
                {
                    if (webEx.Response as HttpWebResponse != null)
                    {
                        dynamic output = ReadErrorBody(webEx);
                        try
                        {
                            ExceptionLog.WriteExceptionLog(exception: webEx);
#pragma warning disable S2228 // Console logging should not be used
                            AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                    }

                    return null;
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Return the status of item existence.
        /// </summary>
        /// <param name="itemName">The item name to check.</param>
        /// <param name="categoryId">The item category id which is returned.</param>
        /// <param name="type">The type of the item</param>
        /// <returns>Returns the item presence availability.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static bool CheckItemName(string itemName, PublishCategory categoryId, string type)
        {
            try
            {
                // False stands for three different cases: the name is free, there is no manager,
                // or the check failed; a caller that treats false as "name available" may publish
                // over an existing name after a network error.
                return _manager != null ? _manager.IsItemPresent(itemName, categoryId, type) : false;
            }
            catch (WebException webEx)
            {
                if (webEx.Response as HttpWebResponse != null)
                {
                    dynamic output = ReadErrorBody(webEx);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webEx);
#pragma warning disable S2228 // Console logging should not be used
                        AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Download the item from the server and returns the API response.
        /// </summary>
        /// <param name="id">The item id to be downloaded.</param>
        /// <param name="publishType">The publish type of Dashboard.</param>
        /// <param name="user">The user to whom the item needs to be downloaded.</param>
        /// <returns>Returns the API response</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static ItemResponse DownloadItem(Guid id, PublishType publishType, UserManager user = null)
        {
            try
            {
                // The explicit user is used only when the shared manager is also present, matching
                // the rule in AllCategories.
                return _manager != null ? user != null ? user.DownloadItem(id, publishType) : _manager.DownloadItem(id, publishType) : null;
            }
            catch (WebException webException)
            {
                if (webException.Response as HttpWebResponse != null)
                {
                    dynamic output = ReadErrorBody(webException);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webException);
#pragma warning disable S2228 // Console logging should not be used
                        AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the lists of users in the all users table.
        /// </summary>
        /// <param name="suppressError">Indicates to suppress the error message</param>
        /// <returns>Returns the value of all users</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static List<ApiUserDetail> GetAllUsers(bool suppressError)
        {
            try
            {
                // The suppressError argument is not read, so errors are shown whichever value is
                // passed.
                return _manager != null ? _manager.AllUsers : null;
            }
            catch (WebException webEx)
            {
                if (webEx.Response as HttpWebResponse != null)
                {
                    dynamic output = ReadErrorBody(webEx);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webEx);
#pragma warning disable S2228 // Console logging should not be used
                        AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the lists of users in the groups table.
        /// </summary>
        /// <param name="suppressError">Indicates to suppress the error message</param>
        /// <returns>Returns the value of all groups</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static List<GroupResponse> GetGroups(bool suppressError)
        {
            try
            {
                // The suppressError argument has no effect here; a failure with a response body
                // always alerts.
                return _manager != null ? _manager.Groups : null;
            }
            catch (WebException webEx)
            {
                if (webEx.Response as HttpWebResponse != null)
                {
                    dynamic output = ReadErrorBody(webEx);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webEx);
#pragma warning disable S2228 // Console logging should not be used
                        AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the public items to be listed in the dashboard server site.
        /// </summary>
        /// <param name="publishType">Indicates the publish type(Dashboard, Report, TextItems).</param>
        /// <param name="user">Indicate the user object.</param>
        /// <returns>Returns the items</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static EntityData<ApiItemDetail> GetItems(PublishType publishType, UserManager user = null)
        {
            try
            {
                // Unlike the member lookups above, item lists fall back to an empty EntityData
                // rather than null, so callers can enumerate the result without a null check but
                // cannot tell failure from an empty list.
                return _manager != null ? user != null ? user.GetItems(publishType) : _manager.GetItems(publishType) : new EntityData<ApiItemDetail>();
            }
            catch (WebException webEx)
            {
                if (webEx.Response as HttpWebResponse != null)
                {
                    dynamic output = ReadErrorBody(webEx);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webEx);
#pragma warning disable S2228 // Console logging should not be used
                        AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return new EntityData<ApiItemDetail>();
            }
        }

        /// <summary>
        /// Gets the file items and respective details from the dashboard server.
        /// </summary>
        /// <param name="itemType">Indicates the type of the item.</param>
        /// <param name="user">Indicates the user.</param>
        /// <returns>Returns List of ApiItemDetail</returns>
        public static EntityData<ApiItemDetail> GetFileItems(ItemType itemType, UserManager user = null)
        {
            try
            {
                // The empty fallback matches GetItems, so a failed file listing looks like a
                // server with no files.
                return _manager != null ? user != null ? user.GetFileItems(itemType) : _manager.GetFileItems(itemType) : new EntityData<ApiItemDetail>();
            }
            catch (WebException webEx)
            {
                if (webEx.Response as HttpWebResponse != null)
                {
                    dynamic output = ReadErrorBody(webEx);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webEx);
#pragma warning disable S2228 // Console logging should not be used
                        AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return new EntityData<ApiItemDetail>();
            }
        }

        /// <summary>
        /// Gets the widgets to be retrieved from the server.
        /// </summary>
        /// <param name="user">User of the server.</param>
        /// <returns>Returns the item detail such as name and other properies.</returns>
        public static EntityData<ItemDetail> GetWidgetDetails(UserManager user = null)
        {
            try
            {
                // Differs from GetWidgets only in letting a caller pick another user, and only
                // while the shared manager exists.
                return _manager != null ? user != null ? user.GetWidgets() : _manager.GetWidgets() : new EntityData<ItemDetail>();
            }
            catch (WebException webEx)
            {
                if (webEx.Response as HttpWebResponse != null)
                {
                    dynamic output = ReadErrorBody(webEx);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webEx);
#pragma warning disable S2228 // Console logging should not be used
                        AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return new EntityData<ItemDetail>();
            }
        }

        /// <summary>
        /// Gets the widgets to be retrieved from the server.
        /// </summary>
        /// <returns>Returns the item detail such as name and other properies.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static EntityData<ItemDetail> GetWidgets()
        {
            try
            {
                // Always queries through the shared manager; use GetWidgetDetails when a different
                // user is needed.
                return _manager != null ? _manager.GetWidgets() : new EntityData<ItemDetail>();
            }
            catch (WebException webEx)
            {
                if (webEx.Response as HttpWebResponse != null)
                {
                    dynamic output = ReadErrorBody(webEx);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webEx);
#pragma warning disable S2228 // Console logging should not be used
                        AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return new EntityData<ItemDetail>();
            }
        }

        /// <summary>
        /// Gets the lists of users in the group table.
        /// </summary>
        /// <param name="groupId">Indicates the group id</param>
        /// <param name="suppressError">Indicates to suppress the error message</param>
        /// <returns>Returns the value of users in the given group</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        public static List<ApiUserDetail> GetUsersInGroup(int groupId, bool suppressError)
        {
            try
            {
                // The groupId is passed on unchecked; suppressError is ignored as in the other
                // user lookups.
                return _manager != null ? _manager.GetUsersInGroup(groupId) : null;
            }
            catch (WebException webEx)
            {
                if (webEx.Response as HttpWebResponse != null)
                {
                    dynamic output = ReadErrorBody(webEx);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webEx);
#pragma warning disable S2228 // Console logging should not be used
                        AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Publish the specified item to dashboard server.
        /// </summary>
        /// <param name="filePath">The file path to the dashboard.</param>
        /// <param name="dashboardTitle">The title of the dashboard</param>
        /// <param name="description">The description of the dashboard</param>
        /// <param name="category">The category to which the dashboard belongs.</param>
        /// <param name="publishType">The publish type(Dashboard, Report, TextItems).</param>
        /// <param name="isPublic">Indicates whether the dashboard needs to be public</param>
        /// <param name="extension">Indicates the item</param>
        /// <param name="isUnlisted">Indicates to add web url or mail url</param>
        /// <returns>Returns the api response handling all errors happened during publish.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static ApiItemResponse PublishItem(string filePath, string dashboardTitle, string description, PublishCategory category, PublishType publishType, bool isPublic, string extension, bool isUnlisted)
        {
            // The manager's error text is compared after the call, so the two special alerts
            // depend on that exact wording; any change in the text sends the case to the generic
            // branch below.
            try
            {
                if (_manager != null)
                {
                    var output = _manager.PublishItem(filePath, dashboardTitle, description, category, publishType, isPublic, extension, isUnlisted);
                    // The publish result is returned only from the final branch, so after either
                    // restriction alert the method falls through and returns null.
                    if (_manager._errorMessage == "Mark as public has been restricted.")
                    {
                        // Shown with the fixed code DD005 and localized text instead of the server
                        // wording.
                        AlertBox.Show("DD005", ResourceWrapper.PublishDashboardWarningMessage, ResourceWrapper.PublishDashboardWarningDetail, null, MessageBoxImage.Hand);
                    }
                    else if (_manager._errorMessage == "Access denied to add item.")
                    {
                        // Shares the code DD011 with the null result in UpdateItem, so both report
                        // the same access-denied message.
                        AlertBox.Show("DD011", ResourceWrapper.PublishWindowAccessDeniedMessage, ResourceWrapper.PublishWindowAccessDeniedDetail, null, MessageBoxImage.Hand);
                    }
                    else
                    {
                        // A response that carries both a status code and a message is treated as a
                        // failure; a successful response must leave one of them null to be
                        // returned.
                        if (output != null && output.StatusCode != null && output.Message != null)
                        {
                            AlertBox.Show(output.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                            // Null after an alert tells the caller that the failure was already
                            // shown to the user.
                            return null;
                        }
                        else
                        {
                            return output;
                        }
                    }
                }

                return null;
            }
            catch (WebException webEx)
            {
                if (webEx.Response as HttpWebResponse != null)
                {
                    dynamic output = ReadErrorBody(webEx);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webEx);
#pragma warning disable S2228 // Console logging should not be used
                        AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Sets the favorite settings of the publish item.
        /// </summary>
        /// <param name="itemId">The guid id of the publish item</param>
        /// <param name="isFavorite">The favorite settings of the publish item.</param>
        /// <returns>Returns true if successfull, else false.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static bool SetFavoriteSettings(Guid itemId, bool isFavorite)
        {
            try
            {
                return _manager != null ? _manager.UpdateFavoriteSettings(isFavorite, itemId) : false;
            }
            catch (WebException webException)
            {
                if (webException.Response as HttpWebResponse != null)
                {
                    // This is the only handler that catches every other exception type as well, so
                    // a favourite toggle never throws to its caller except when logging or the
                    // alert itself fails.
                    dynamic output = ReadErrorBody(webException);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webException);
                        // Set before the call so the server detail is shown below the localized
                        // message; it is not reset afterwards, so it stays on for later alerts.
                        AlertBox.ShowDescription = true;
#pragma warning disable S2228 // Console logging should not be used
                        // Passing MessageBoxResult.OK as the default differs from the other
                        // alerts, which pass None.
                        AlertBox.Show(ResourceWrapper.SetAsFavoriteErrorMessage, output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return false;
            }
            catch (Exception exception)
            {
                // Non-web failures are logged with an empty message and shown with the information
                // icon instead of the error icon.
                ExceptionLog.WriteExceptionLog(exception, string.Empty);
                AlertBox.Show(ResourceWrapper.SetAsFavoriteErrorMessage, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.None, MessageBoxOptions.None);
                return false;
            }
        }

        /// <summary>
        /// Updates the publish dashboard item.
        /// </summary>
        /// <param name="filePath">The file path to upload the dashboard.</param>
        /// <param name="dashboardTitle">The name of the dashboard.</param>
        /// <param name="description">The description of the dashboard.</param>
        /// <param name="versionComment">Version comment given by the user</param>
        /// <param name="category">The category present in the publish window.</param>
        /// <param name="publishType">The publishing type (Dashboard, Report, TextItems).</param>
        /// <param name="isPublic">Indicates whether the item needs to be public.</param>
        /// <param name="isUnlisted">Indicates whether the item needs to be sharable.</param>
        /// <returns>Returns the API response handling all errors during the updation of item.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static ApiItemResponse UpdateItem(string filePath, string dashboardTitle, string description, string versionComment, PublishCategory category, PublishType publishType, bool isPublic, bool isUnlisted)
        {
            try
            {
                if (_manager != null)
                {
                    var output = _manager.UpdateItem(filePath, dashboardTitle, description, versionComment, category, publishType, isPublic, isUnlisted);
                    // A null result from the manager is reported as access denied, even though
                    // other causes of null are possible.
                    if (output == null)
                    {
                        AlertBox.Show("DD011", ResourceWrapper.PublishWindowAccessDeniedMessage, ResourceWrapper.PublishWindowAccessDeniedDetail, null, MessageBoxImage.Hand);
                    }
                    else
                    {
                        // The null test repeats the outer check; this branch only sees a non-null
                        // output.
                        if (output != null && output.StatusCode != null && output.Message != null)
                        {
                            AlertBox.Show(output.Message, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.None, MessageBoxOptions.None);
                            return null;
                        }
                        else
                        {
                            return output;
                        }
                    }
                }

                return null;
            }
            catch (WebException webEx)
            {
                if (webEx.Response as HttpWebResponse != null)
                {
                    dynamic output = ReadErrorBody(webEx);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webEx);
#pragma warning disable S2228 // Console logging should not be used
                        AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Updates a datasource item.
        /// </summary>
        /// <param name="filePath">The file path to the datasource item.</param>
        /// <param name="dashboardTitle">The title of the datasource</param>
        /// <param name="description">The description of the datasource</param>
        /// <param name="versionComment">The version comments of the datasource</param>
        /// <param name="category">The category to which the datasource belongs.</param>
        /// <param name="publishType">Indicates the type of the publish item(Datasource).</param>
        /// <param name="isPublic">Indicates whether the datasource is public or not.</param>
        /// <returns>Returns the ApiResponse indicating success or failure</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static ApiResponse UpdateDataSourceItem(string filePath, string dashboardTitle, string description, string versionComment, PublishCategory category, PublishType publishType, bool isPublic)
        {
            try
            {
                // No status check is made here, so a response describing a failure is returned to
                // the caller as is, and null means no manager or a failed request.
                return _manager != null ? _manager.UpdateDatasourceItem(filePath, dashboardTitle, description, versionComment, category, publishType, isPublic) : null;
            }
            catch (WebException webEx)
            {
                if (webEx.Response as HttpWebResponse != null)
                {
                    dynamic output = ReadErrorBody(webEx);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webEx);
#pragma warning disable S2228 // Console logging should not be used
                        AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Updates a file item.
        /// </summary>
        /// <param name="filePath">The file path to the file item.</param>
        /// <param name="fileName">The title of the file</param>
        /// <param name="description">The description of the file</param>
        /// <param name="versionComment">The version comments of the file</param>
        /// <param name="category">The category to which the file belongs.</param>
        /// <param name="publishType">Indicates the type of the publish item(Datasource).</param>
        /// <param name="guid">The guid of the file.</param>
        /// <returns>Returns the ApiResponse indicating success or failure</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static ApiResponse UpdateFileItem(string filePath, string fileName, string description, string versionComment, PublishCategory category, PublishType publishType, Guid guid)
        {
            try
            {
                // Like UpdateDataSourceItem, the response is returned unchecked; the caller must
                // inspect it for a failure.
                return _manager != null ? _manager.UpdateFile(filePath, fileName, description, versionComment, category, publishType, guid) : null;
            }
            catch (WebException webEx)
            {
                if (webEx.Response as HttpWebResponse != null)
                {
                    dynamic output = ReadErrorBody(webEx);
                    try
                    {
                        ExceptionLog.WriteExceptionLog(exception: webEx);
#pragma warning disable S2228 // Console logging should not be used
                        AlertBox.Show(output, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.None, MessageBoxOptions.None);
#pragma warning restore S2228 // Console logging should not be used
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets an Uri with host in lowercase.
        /// </summary>
        /// <param name="s">An uri to normalize.</param>
        /// <returns>The normalized uri</returns>
        private static Uri GetUri(Uri s)
        {
            // UriBuilder rebuilds the URI from its parts, so the result is a new Uri; a null
            // argument throws.
            return new UriBuilder(s).Uri;
        }

        /// <summary>
        /// Reads the error body of a web exception, parsed as JSON when possible, else as text.
        /// </summary>
        /// <param name="webException">The web exception that carries the response.</param>
        /// <returns>The parsed body, or the raw text when it is not JSON.</returns>
        private static object ReadErrorBody(WebException webException)
        {
            var body = new StreamReader((webException.Response as HttpWebResponse).GetResponseStream()).ReadToEnd();
            try
            {
                return JsonConvert.DeserializeObject(body);
            }
            catch (JsonException)
            {
                return body;
            }
        }
        #endregion Methods
    }
}
