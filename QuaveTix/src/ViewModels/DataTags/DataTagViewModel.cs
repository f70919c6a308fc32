/*
 * Wraps a DataTag for binding and validation, keeping its name unique and in step with the output
 * settings. Renaming through Name checks the other tags in the owner's DataTags list for a clash.
 * It then rewrites the matching data-tag columns in the CSV, print and PDF formats, and only then
 * stores the new name on the DataTag. Replacing DataTag raises notifications for both Name and
 * DataTag, and GetValidators hands NameValidator and ViewValidator to the base class.
 */
using QuaveTix.Helpers;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using BrivaTia.v200.Concretes;
using System.Windows;

namespace QuaveTix.ViewModels.DataTags
{
    public class DataTagViewModel : ValidationViewModel
    {
        public const string DataTagWhenPreSample = "Pre Sample";
        public const string DataTagWhenPostSample = "Post Sample";
        private IGalriNorViewModel _galriNorViewModel;
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        private DataTag _dataTag;

        private IGalriNorViewModel GalriNorViewModel
        {
            get => _galriNorViewModel;
            set
            {
                // The equality check avoids a notification when the same owner is assigned again.
                if (Equals(_galriNorViewModel, value))
                    return;

                var oldValue = GalriNorViewModel;
                _galriNorViewModel = value;
                OnPropertyChanged(nameof(GalriNorViewModel), oldValue, GalriNorViewModel);
            }
        }

        public DataTag DataTag
        {
            get => _dataTag;
            set
            {
                // Name is captured before the swap so its notification carries the old tag's name,
                // for example a change from "Flow" to "Temp".
                if (Equals(_dataTag, value))
                    return;

                var oldValue = DataTag;
                var oldName = Name;
                _dataTag = value;
                OnPropertyChanged(nameof(Name), oldName, Name);
                OnPropertyChanged(nameof(DataTag), oldValue, DataTag);
            }
        }

        public string Name
        {
            get => DataTag?.name;
            set
            {
                // The comparison is ordinal, so a change in case alone, such as "temp" to "Temp",
                // counts as a rename.
                if (string.Equals(Name, value, StringComparison.Ordinal))
                    return;

                // If another tag already uses the name, nothing is changed, but the notification
                // below still fires with equal old and new values.
                var oldValue = Name;

                //use unique names for the data tags
                if (!GalriNorViewModel.DataTags.Any(dataTag => dataTag != this && dataTag.Name == value))
                {
                    //update the csvFields
                    foreach (var csvField in GalriNorViewModel.Settings.outputParam.csvFormatOptions.columnFormat.Where(csvField => csvField.type == "dataTag" && csvField.fieldName == Name))
                    {
                        // These matches use the old name, which is why DataTag.name is assigned
                        // only after every format has been rewritten.
                        csvField.fieldName = value;
                        csvField.visibleName = value;
                    }

                    //update the print and pdf formats
                    if (GalriNorViewModel.Settings.outputParam is InstrumentSettingsOutputParam ispParam)
                    {
                        // This settings type keeps print data tags as a separate list, so only the
                        // name changes; the null-conditional operator covers a missing list.
                        var dataTagForOutputParam = ispParam.printOptions.printDataTags?.FirstOrDefault(pdt => pdt.name == DataTag.name);
                        if (dataTagForOutputParam != null)
                        {
                            dataTagForOutputParam.name = value;
                        }
                    }
                    else if (GalriNorViewModel.Settings.outputParam is BrivaTia.v230.Concretes.InstrumentSettingsOutputParam ispParam230)
                    {
                        // This settings type expresses print output as columns, so the first
                        // matching column gets both fieldName and visibleName, and every matching
                        // PDF column is updated below.
                        var csvFieldDataTag = ispParam230.printOptions.columnFormat?.FirstOrDefault(c => c.type == "dataTag" && c.fieldName == DataTag.name);
                        if (csvFieldDataTag != null)
                        {
                            csvFieldDataTag.fieldName = value;
                            csvFieldDataTag.visibleName = value;
                        }

                        foreach (var csvField in ispParam230.pdfFormatOptions.columnFormat.Where(csvField => csvField.type == "dataTag" && csvField.fieldName == Name))
                        {
                            csvField.fieldName = value;
                            csvField.visibleName = value;
                        }
                    }

                    DataTag.name = value;
                }
                
                OnPropertyChanged(nameof(Name), oldValue, Name);
            }
        }

        /// <summary>
        /// GalriNorViewModel must be set first, because the Name setter dereferences it without a null
        /// check.
        /// </summary>
        public DataTagViewModel(IGalriNorViewModel galriNorViewModel, DataTag dataTag)
        {
            GalriNorViewModel = galriNorViewModel;
            DataTag = dataTag;
        }

        protected string NameValidator()
        {
            // An empty string means the name is valid; otherwise the result is resource text,
            // which is null if the key is not found.
            var error = string.Empty;
            if (string.IsNullOrEmpty(Name))
                error = (string)Application.Current.TryFindResource("Validation_Data_Tag_Name_Required");
            else if (Name == "New Data Tag")
                error = string.Format((string)Application.Current.TryFindResource("Validation_Invalid_Data_Tag_Name"), Name);
            
            return error;
        }
        
        /// <summary>
        /// Each entry pairs a property name with a flag, set to true for both entries here, and the
        /// function that produces its error text.
        /// </summary>
        protected override Dictionary<string, KeyValuePairMutable<bool, Func<string>>> GetValidators() => new Dictionary<string, KeyValuePairMutable<bool, Func<string>>>
        {
            { nameof(Name), new KeyValuePairMutable<bool, Func<string>>(true, NameValidator) },
            { nameof(ViewIsValid), new KeyValuePairMutable<bool, Func<string>>(true, ViewValidator) },
        };
    }
}
