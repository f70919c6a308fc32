/*
 * Base for view models that report per-property errors through IDataErrorInfo. Subclasses supply a
 * dictionary, built lazily on the first indexer access, that maps a property name to a mutable
 * pair: a last-passed flag and a function returning error text. The indexer runs the matching
 * function, stores whether it passed, then runs the entry registered under ViewIsValid so that an
 * aggregate check sees the new flag. ViewValidator ANDs the flags of every other entry into
 * ViewIsValid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using BrivaTia.v200.Concretes;
using QuaveTix.Helpers;
using Serilog;

namespace QuaveTix.ViewModels
{
    public abstract class ValidationViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        private bool viewIsValid;
        public bool EnableValidation { get; set; }

        [AuditLogging(DisableChangeLogging = true)]
        public string Error
        {
            get { return null; }
        }

        [AuditLogging(DisableChangeLogging = true)]
        public bool ViewIsValid
        {
            get => viewIsValid;
            protected set
            {
                // Raises a notification only on a real change, so repeated validation passes with
                // the same result raise nothing.
                if (viewIsValid != value)
                {
                    var before = ViewIsValid;
                    viewIsValid = value;
                    var after = ViewIsValid;

                    OnPropertyChanged(nameof(ViewIsValid), before, after);
                }
            }
        }

        [AuditLogging(DisableChangeLogging = true, DisableChangeLoggingOnChildren = true)]
        protected Dictionary<string, KeyValuePairMutable<bool, Func<string>>> Validators { get; set; }

        public virtual string this[string columnName]
        {
            get
            {
                var error = string.Empty;
                if (Validators == null)
                {
                    Validators = GetValidators();
                }

                if (Validators.TryGetValue(columnName, out var v))
                {
                    error = v.Value();
                    // Null or empty text counts as passing, and this flag is what ViewValidator
                    // later combines.
                    v.Key = string.IsNullOrEmpty(error);

                    if (columnName != nameof(ViewIsValid) && Validators.ContainsKey(nameof(ViewIsValid)))
                    {
                        // Its returned text is discarded, and it is run only for its side effects,
                        // such as updating ViewIsValid.
                        Validators[nameof(ViewIsValid)].Value();
                    }
                }
                // With validation off, the error text is hidden, but validators still run and
                // flags still update.
                if (!EnableValidation)
                {
                    return string.Empty;
                }
                return error;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null, object before = null, object after = null)
        {
            PropertyChangedNotificationInterceptor.Intercept(this, null, propertyName, before, after);

            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected abstract Dictionary<string, KeyValuePairMutable<bool, Func<string>>> GetValidators();

        protected virtual string ViewValidator()
        {
            bool isValid = true;

            // Each flag comes from that entry's most recent indexer run, and an entry never
            // queried keeps the Key it was given in GetValidators. For example, flags true and
            // false leave isValid false.
            foreach (var v in Validators.Where(v => v.Key != nameof(ViewIsValid)))
            {
                isValid &= v.Value.Key;
            }

            ViewIsValid = isValid;
            if (!isValid)
            {
                return (string)Application.Current.TryFindResource("Validation_Check_All");
            }

            return "";
        }
    }
}
