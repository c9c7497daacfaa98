/*
 * Exposes each setting as a typed property that passes straight through to the context's global
 * value tables. Getters read the key and setters write it and raise a change notification, with no
 * copy kept here. Three getters supply defaults for missing values. ConnectionFilled checks the
 * three connection strings, and CreateHttpClient builds a client from the values current at call
 * time.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using JalnoTro;
using Lantavex.Base;

namespace ImportExportLib.Edookit
{
    /// <summary>
    /// Settings of the Edookit integration, stored as global values under "EdookitAddin." keys of
    /// the given context; saving the context is left to the caller.
    /// </summary>
    public class EdookitCtx : VMBase
    {
        public CsbehereDbContext dbctx { get; }

        public EdookitCtx(CsbehereDbContext adbctx) => dbctx = adbctx;

        public string APIURL { get => dbctx.globalstring["EdookitAddin.APIURL"]; set { dbctx.globalstring["EdookitAddin.APIURL"] = value; RaisePropertyChanged(nameof(APIURL)); } }
        public string APIUser { get => dbctx.globalstring["EdookitAddin.APIUser"]; set { dbctx.globalstring["EdookitAddin.APIUser"] = value; RaisePropertyChanged(nameof(APIUser)); } }
        public string APIPassword { get => dbctx.globalstring["EdookitAddin.APIPassword"]; set { dbctx.globalstring["EdookitAddin.APIPassword"] = value; RaisePropertyChanged(nameof(APIPassword)); } }
        public team StudentsTeam { get => dbctx.globalteam["EdookitAddin.StudentsTeam"]; set { dbctx.globalteam["EdookitAddin.StudentsTeam"] = value; RaisePropertyChanged(nameof(StudentsTeam)); } }
        public team TeachersTeam { get => dbctx.globalteam["EdookitAddin.TeachersTeam"]; set { dbctx.globalteam["EdookitAddin.TeachersTeam"] = value; RaisePropertyChanged(nameof(TeachersTeam)); } }
        /// <summary>A missing value gives 1 day.</summary>
        public int DaysToExport { get => dbctx.globalint["EdookitAddin.DaysToExport"] ?? 1; set { dbctx.globalint["EdookitAddin.DaysToExport"] = value; RaisePropertyChanged(nameof(DaysToExport)); } }
        /// <summary>A missing value gives MIVEZO_EM.</summary>
        public ChipImportFormat ChipImportFormat { get => (ChipImportFormat?)dbctx.globalint["EdookitAddin.ChipImportFormat"] ?? ChipImportFormat.MIVEZO_EM; set { dbctx.globalint["EdookitAddin.ChipImportFormat"] = (int)value; RaisePropertyChanged(nameof(ChipImportFormat)); } }
        /// <summary>Keys are imported unless this is explicitly turned off.</summary>
        public bool DoImportKeys { get => dbctx.globalbit["EdookitAddin.DoImportKeys"] ?? true; set { dbctx.globalbit["EdookitAddin.DoImportKeys"] = value; RaisePropertyChanged(nameof(DoImportKeys)); } }
        public persongroup ObligatoryButEmptyPersonGroup { get => dbctx.globalpersongroup["EdookitAddin.ObligatoryButEmptyPersonGroup"]; set { dbctx.globalpersongroup["EdookitAddin.ObligatoryButEmptyPersonGroup"] = value; RaisePropertyChanged(nameof(ObligatoryButEmptyPersonGroup)); } }

        /// <summary>
        /// True only when all three are non-empty; text of spaces only counts as filled.
        /// </summary>
        public bool ConnectionFilled() => !string.IsNullOrEmpty(APIURL) && !string.IsNullOrEmpty(APIUser) && !string.IsNullOrEmpty(APIPassword);

        /// <summary>
        /// A client for the configured API address: JSON accepted, Basic credentials "user:password".
        /// </summary>
        internal HttpClient CreateHttpClient()
        {
            var http = new HttpClient { BaseAddress = new Uri(APIURL.EndsWith("/") ? APIURL : APIURL + "/") };
            http.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // The credentials are the Base64 of the UTF-8 bytes of "user:password". The caller
            // owns the returned client and disposes of it.
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(APIUser + ":" + APIPassword)));
            return http;
        }
    }
}
