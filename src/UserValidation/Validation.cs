/*
 * Validates account input: password length, password character variety, and whether a name is
 * usable. Each rule computes IsValid and a localized Message in its constructor. Validation runs
 * the rule factories and keeps the failing rules, so IsValid and Summary cover every rule passed
 * to any Validate call. GroupNameValidator checks characters, then reserved names, then the users
 * store, and returns the first failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Valbeto.Evolution.Globalization;

namespace Valbeto.Evolution.UserValidation
{
    public abstract class ValidationRule
    {
        public bool IsValid { get; protected set; }
        public string Message { get; protected set; }
    }

    /// <summary>
    /// Runs rules; the summary lists the message of each failed rule, one a line.
    /// </summary>
    public class Validation
    {
        readonly List<ValidationRule> failed = new List<ValidationRule>();

        public void Validate(params Func<ValidationRule>[] rules)
        {
            // Each factory runs immediately, in order. Failures accumulate across calls and are
            // never cleared, so one instance reports every failing rule ever checked on it.
            failed.AddRange(rules.Select(r => r()).Where(r => !r.IsValid));
        }

        public bool IsValid { get { return failed.Count == 0; } }

        public string Summary { get { return string.Join("\n", failed.Select(r => r.Message)); } }
    }

    public class AccountPasswordLengthRule : ValidationRule
    {
        public AccountPasswordLengthRule(string password, int minimum)
        {
            IsValid = (password ?? "").Length >= minimum;
            // The message is built even when the rule passes. The minimum is format argument 0 for
            // the resource text.
            Message = string.Format(GlobalizationWeb.GetString(null, "password_tooShort"), minimum);
        }
    }

    /// <summary>
    /// The score is the number of character kinds used: lower case, upper case, digits, others.
    /// </summary>
    public class AccountPasswordStrengthRule : ValidationRule
    {
        public AccountPasswordStrengthRule(string password, int minimum)
        {
            // The score counts how many of these kinds occur. For example, "abc1!" has lower case,
            // a digit and another character, so it scores 3; a null or empty password scores 0.
            var kinds = new Func<char, bool>[] { char.IsLower, char.IsUpper, char.IsDigit, c => !char.IsLetterOrDigit(c) };
            IsValid = kinds.Count(kind => (password ?? "").Any(kind)) >= minimum;
            Message = string.Format(GlobalizationWeb.GetString(null, "password_tooWeak"), minimum);
        }
    }

    public enum GroupNameValidationResult
    {
        Available,
        ReservedWord,
        Invalid,
        AlreadyExists
    }

    public static class GroupNameValidator
    {
        /// <summary>
        /// Allows letters, decimal digits, space, underscore, hyphen, dot and @, with at least one
        /// character.
        /// </summary>
        static readonly Regex Allowed = new Regex(@"^[\p{L}\p{Nd} _\-.@]+$");

        /// <summary>
        /// Names reserved when the configuration value "core.reservedusernames" (comma-separated) is unset.
        /// </summary>
        public const string DefaultReservedNames = "admin,administrator,anonymous,system";

        public static GroupNameValidationResult ValidateUserName(string name)
        {
            if (string.IsNullOrEmpty(name) || !Allowed.IsMatch(name))
                return GroupNameValidationResult.Invalid;
            // Only a null configuration value falls back to DefaultReservedNames.
            string reserved = Valbeto.Evolution.Configuration.Settings.TryGetConfigurationValue("core.reservedusernames") ?? DefaultReservedNames;
            // Both the entry and the name are trimmed and compared ignoring case, so "Admin "
            // matches "admin".
            if (reserved.Split(',').Any(r => string.Equals(r.Trim(), name.Trim(), StringComparison.OrdinalIgnoreCase)))
                return GroupNameValidationResult.ReservedWord;
            // Existence is checked last, so a reserved name reports ReservedWord even when such a
            // user exists.
            if (Valbeto.Evolution.Users.GetUser(name) != null)
                return GroupNameValidationResult.AlreadyExists;
            return GroupNameValidationResult.Available;
        }
    }
}
