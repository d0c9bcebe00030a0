/*
 * Renders a status line as raw text: the localized message on success, or the same message wrapped
 * in a localized error template otherwise. When IsLicenseMessage is set, a licensing note may
 * follow. Success, the license flag and the resource names live in view state, and MessageType is
 * only a view onto Success. For the note, Render reads the licensing state, loading it first if it
 * is absent, and picks the text from the edition capabilities, enforcement and license status.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Valbeto.Evolution.Extensibility.Version1;
using Valbeto.Evolution.Globalization;
using Valbeto.Evolution.Urls;
using Valbeto.Evolution.Utility;

namespace Valbeto.Evolution.ControlPanel.Controls.Base
{

    public class StatusMessage : LiteralControl
    {
        /// <summary>
        /// Gets or sets the name of the resource file.
        /// </summary>
        [
        Bindable(true),
        Category("Appearance"),
        DefaultValue((string) null),
        Description("Gets or sets the name of the resource file.")
        ]
        public virtual string ResourceFile
        {
            get
            {
                return (string) ViewState[ "ResourceFile" ];
            }
            set
            {
                ViewState[ "ResourceFile" ] = value;
            }
        }

        public bool Success
        {
            get
            {
                // An unset flag means failure, so a fresh control renders the error form.
                return ViewState[ "Success" ] != null ? (bool) ViewState[ "Success" ] : false;
            }
            set
            {
                ViewState[ "Success" ] = value;
            }
        }

        public StatusMessageType MessageType
        {
            get { return this.Success ? StatusMessageType.Success : StatusMessageType.Error; }
            // Only Success maps to true. Any other value stores false, which the getter reports
            // back as Error, so every non-Success type reads back as Error.
            set { this.Success = value == StatusMessageType.Success; }
        }

        public bool IsLicenseMessage
        {
            get
            {
                return ViewState["IsLicenseMessage"] != null ? (bool)ViewState["IsLicenseMessage"] : false;
            }
            set
            {
                ViewState["IsLicenseMessage"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the resource to dispaly.
        /// </summary>
        [
        Bindable(true),
        Category("Appearance"),
        DefaultValue(""),
        Description("Gets or sets the name of the resource to dispaly.")
        ]
        public virtual string ResourceName
        {
            get
            {
                string baseName = (string) ViewState[ "ResourceName" ];
                return (baseName != null) ? baseName : string.Empty;
            }
            set
            {
                ViewState[ "ResourceName" ] = value;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // On failure, the "#error#" marker in the "erroroccurred" template is replaced by the
            // named resource. For example, a template "Error: #error#" and a resource "Save
            // failed" give "Error: Save failed".
            var text = this.Success ? GlobalizationWeb.GetString(this.ResourceFile, this.ResourceName) : GlobalizationWeb.GetString(this.ResourceFile,"erroroccurred").Replace("#error#",GlobalizationWeb.GetString(this.ResourceFile, this.ResourceName));

            if (IsLicenseMessage)
            {
                // The checks below read State, so Check runs first whenever no state has been
                // loaded yet.
                if (PublicApi.Licensing.State == null)
                {
                    PublicApi.Licensing.Check();
                }

                // No note is added when the edition allows licensing management. Otherwise every
                // note receives the license host as its "host" substitution.
                if (!PublicApi.Licensing.State.EditionCapabilities.AllowLicensingManagement)
                {
                    var subs = new Dictionary<string, string> { { "host", PublicApi.Licensing.State.LicenseHost } };

                    if (PublicApi.Licensing.State.Enforced)
                    {
                        // The first restricted feature decides which tier the note names; when
                        // none is listed, "Professional" is used.
                        var featureNeeded = PublicApi.Licensing.State.RestrictedFeatures.FirstOrDefault();
                        var requiredName = featureNeeded == null ? "Professional" : featureNeeded.RequiredTier.EditionName;

                        subs.Add("requiredName", requiredName);
                        text += GlobalizationWeb.GetString(this.ResourceFile, "licensemessage_add_approve", subs);
                    }
                    else
                    {
                        // Without enforcement the note depends on status: pre-expiry and trial
                        // pre-expiry each have their own text, and every other status gets the
                        // bullet-point text.
                        var status = PublicApi.Licensing.State.Status;
                        
                        if (status == LicenseStatus.PreExpired)
                        {
                            text += GlobalizationWeb.GetString(this.ResourceFile, "licensemessage_pre_expiry_no_change", subs);
                        }
                        else if (status == LicenseStatus.TrialPreExpired)
                        {
                            text += GlobalizationWeb.GetString(this.ResourceFile, "licensemessage_trial_pre_expiry_no_change", subs);
                        }
                        else
                        {
                            text += GlobalizationWeb.GetString(this.ResourceFile, "licensemessage_bullet_point", subs);
                        }
                    }

                }
            }

            // The combined message and note are written as one string, with no wrapping element.
            writer.Write(text);
        }
    }
}
