// Stand-in for the vendor's EvroTro API server: its service operations (GET Name?P=literal&...) and AccountSettings.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace EvroTroServer
{
    public static class Functions
    {
        // Codes sent as "Code #N" in error messages (the app's ELVIFENErrorCode).
        public const int EmptyPassword = 1, ApiKeyUnknown = 2, InvalidApiKey = 3, CustomerAccountDisabled = 4,
                         InvalidLogin = 5, SubdomainRequired = 6, InvalidSubdomain = 10;

        // PascalCase wire names; server-only ([NotMapped]) properties stay out of the answers.
        private static readonly JsonSerializerOptions Json = new JsonSerializerOptions
        {
            PropertyNamingPolicy = null,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        foreach (var property in info.Properties.Where(p => p.AttributeProvider?.IsDefined(typeof(NotMappedAttribute), true) == true).ToList())
                            info.Properties.Remove(property);
                    }
                }
            }
        };

        public static void Map(IEndpointRouteBuilder app, string prefix, Store store)
        {
            app.MapGet(prefix + "GetAPIKey", (HttpRequest request) =>
            {
                var email = request.Headers["X-ELVIFENEmail"].ToString();
                var password = WebUtility.UrlDecode(request.Headers["X-ELVIFENEncodedPass"].ToString());
                var subdomain = request.Headers["X-ELVIFENSubDomain"].ToString();
                if (string.IsNullOrEmpty(password))
                    throw Refused(EmptyPassword, "The password is empty.");
                lock (store.Lock)
                {
                    var users = store.Users.Where(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)).ToList();
                    if (!string.IsNullOrEmpty(subdomain))
                    {
                        var company = store.Companies.FirstOrDefault(c => string.Equals(c.Subdomain, subdomain, StringComparison.OrdinalIgnoreCase));
                        if (company == null)
                            throw Refused(InvalidSubdomain, "The subdomain is unknown.");
                        users = users.Where(u => u.CompanyID == company.ID).ToList();
                    }
                    else if (users.Select(u => u.CompanyID).Distinct().Count() > 1)
                        throw Refused(SubdomainRequired, "Several accounts use this e-mail address; the subdomain is required.");
                    var user = users.FirstOrDefault(u => u.Password == password && u.Active);
                    if (user == null)
                        throw Refused(InvalidLogin, "Invalid user name or password.");
                    return Value(OfActiveCompany(store, user).ApiKey);
                }
            });

            app.MapGet(prefix + "AccountSettings", (HttpContext context) =>
            {
                lock (store.Lock)
                    return Results.Json(new { value = new[] { store.AccountSettingOf(UserOf(context)) } }, Json);
            });

            app.MapGet(prefix + "GetChangesDigest", (HttpContext context) =>
            {
                var since = DateArg(context.Request, "LastSynchronizationTime") ?? DateTime.MinValue;
                lock (store.Lock)
                    return Results.Json(store.Digest(UserOf(context), since), Json);
            });

            app.MapGet(prefix + "StartStopWatch", (HttpContext context) =>
            {
                var request = context.Request;
                lock (store.Lock)
                {
                    var user = WritableUser(store, context);
                    var now = DateTime.Now;
                    var entry = new TimeEntry
                    {
                        ID = store.NewId(),
                        CompanyID = user.CompanyID,
                        ClientSideID = Guid.NewGuid(),
                        TypeID = 0,
                        UserID = user.ID,
                        StartTime = now,
                        StartTimeAccuracy = DoubleArg(request, "StartTimeAccuracy"),
                        StartTimeLatitude = DoubleArg(request, "StartTimeLatitude"),
                        StartTimeLongitude = DoubleArg(request, "StartTimeLongitude"),
                        StartTimePositionStatus = IntArg(request, "StartTimePositionStatus") ?? 0,
                        LastChangeTime = store.Stamp()
                    };
                    Apply(request, entry);
                    store.CheckReferences(entry);
                    foreach (var running in store.TimeEntries.Where(t => t.UserID == user.ID && t.TypeID == 0 && t.EndTime == null))
                        Halt(store, running, now);
                    store.TimeEntries.Add(entry);
                    return Results.Json(entry, Json);
                }
            });

            app.MapGet(prefix + "HaltStopWatch", (HttpContext context) =>
            {
                var request = context.Request;
                lock (store.Lock)
                {
                    var user = WritableUser(store, context);
                    var entry = store.TimeEntries.FirstOrDefault(t => t.UserID == user.ID && t.TypeID == 0 && t.EndTime == null)
                                ?? throw new ApiError(400, "BadRequest", "No stop watch is running for this user.");
                    Apply(request, entry);
                    entry.EndTimeAccuracy = DoubleArg(request, "EndTimeAccuracy");
                    entry.EndTimeLatitude = DoubleArg(request, "EndTimeLatitude");
                    entry.EndTimeLongitude = DoubleArg(request, "EndTimeLongitude");
                    entry.EndTimePositionStatus = IntArg(request, "EndTimePositionStatus") ?? 0;
                    Halt(store, entry, DateTime.Now);
                    return Results.Json(entry, Json);
                }
            });

            app.MapGet(prefix + "CurrentStopWatch", (HttpContext context) =>
            {
                lock (store.Lock)
                {
                    var user = UserOf(context);
                    var userId = IntArg(context.Request, "UserID") ?? user.ID;
                    var entry = store.ReadableTimeEntries(user).FirstOrDefault(t => t.UserID == userId && t.TypeID == 0 && t.EndTime == null);
                    return entry == null ? Results.NoContent() : Results.Json(entry, Json);
                }
            });

            app.MapGet(prefix + "GetTerminalPIN", (HttpContext context) =>
            {
                lock (store.Lock)
                {
                    var user = CompanyUser(store, context);
                    return string.IsNullOrEmpty(user.PIN) ? Results.NoContent() : Value(user.PIN);
                }
            });

            app.MapGet(prefix + "SetTerminalPIN", (HttpContext context) =>
            {
                lock (store.Lock)
                {
                    var user = CompanyUser(store, context);
                    user.PIN = Arg(context.Request, "PIN");
                    user.LastChangeTime = store.Stamp();
                    return Value(user.PIN ?? "");
                }
            });

            app.MapGet(prefix + "GetHistoryDaysForBufferingLastNTimeEntries", (HttpContext context) =>
            {
                var request = context.Request;
                var maxDays = IntArg(request, "MaxDaysToBuffer") ?? 0;
                var maxEntries = IntArg(request, "MaxTimeEntriesToBuffer") ?? 0;
                var justMine = Arg(request, "ReadJustMyOwnTimeEntries") == "true";
                lock (store.Lock)
                {
                    var user = UserOf(context);
                    var nth = store.ReadableTimeEntries(user).Where(t => t.EndTime != null && (!justMine || t.UserID == user.ID))
                                   .OrderByDescending(t => t.EndTime).Skip(maxEntries - 1).FirstOrDefault();
                    var days = nth == null ? maxDays : Math.Min(maxDays, (int)Math.Ceiling((DateTime.Now - nth.EndTime.Value).TotalDays));
                    return Value(days.ToString(CultureInfo.InvariantCulture));
                }
            });
        }

        public static User UserOf(HttpContext context)
        {
            return (User)context.Items["User"];
        }

        // The user, unless the customer account of the user's company is disabled.
        public static User OfActiveCompany(Store store, User user)
        {
            if (!store.Companies.First(c => c.ID == user.CompanyID).Active)
                throw Refused(CustomerAccountDisabled, "The customer account is disabled.");
            return user;
        }

        public static ApiError Refused(int code, string message)
        {
            return new ApiError(401, "Unauthorized", message + " Code #" + code);
        }

        private static IResult Value(string value)
        {
            return Results.Json(new { value }, Json);
        }

        // The user named by the UserID parameter, in the caller's company.
        private static User CompanyUser(Store store, HttpContext context)
        {
            var caller = UserOf(context);
            var userId = IntArg(context.Request, "UserID") ?? caller.ID;
            return store.Users.FirstOrDefault(u => u.ID == userId && u.CompanyID == caller.CompanyID)
                   ?? throw new ApiError(404, "NotFound", "Unknown user " + userId + ".");
        }

        private static User WritableUser(Store store, HttpContext context)
        {
            var caller = UserOf(context);
            var user = CompanyUser(store, context);
            if (user != caller && !caller.Settings.CanWriteTimeEntriesForAllUsers &&
                !(caller.Settings.CanWriteTimeEntriesForAllUsersOfSameDepartment && user.DepartmentID == caller.DepartmentID))
                throw new ApiError(403, "Forbidden", "Unauthorized write access attempt.");
            return user;
        }

        private static void Apply(HttpRequest request, TimeEntry entry)
        {
            entry.ProjectID = IntArg(request, "ProjectID") ?? entry.ProjectID;
            entry.TaskID = IntArg(request, "TaskID") ?? entry.TaskID;
            entry.Billable = Arg(request, "Billable") == "true";
            entry.Comment = Arg(request, "Comment") ?? entry.Comment;
            for (var i = 1; i <= 15; i++)
            {
                var value = Arg(request, "Custom" + i);
                if (value != null)
                    typeof(TimeEntry).GetProperty("Custom" + i).SetValue(entry, value);
            }
        }

        private static void Halt(Store store, TimeEntry entry, DateTime now)
        {
            entry.EndTime = now;
            entry.TypeID = 2;
            entry.LastChangeTime = store.Stamp();
        }

        // A parameter's literal, unquoted ('O''Brien' -> O'Brien); null when absent or null.
        private static string Arg(HttpRequest request, string name)
        {
            var text = request.Query[name].ToString();
            if (text.Length == 0 || text == "null")
                return null;
            return text.Length >= 2 && text[0] == '\'' && text[text.Length - 1] == '\'' ? text.Substring(1, text.Length - 2).Replace("''", "'") : text;
        }

        private static int? IntArg(HttpRequest request, string name)
        {
            var text = Arg(request, name);
            return text == null ? (int?)null : int.Parse(text, CultureInfo.InvariantCulture);
        }

        private static double DoubleArg(HttpRequest request, string name)
        {
            var text = Arg(request, name);
            return text == null ? 0 : double.Parse(text, CultureInfo.InvariantCulture);
        }

        private static DateTime? DateArg(HttpRequest request, string name)
        {
            var text = Arg(request, name);
            return text == null ? (DateTime?)null : DateTimeOffset.Parse(text, CultureInfo.InvariantCulture).LocalDateTime;
        }
    }
}
