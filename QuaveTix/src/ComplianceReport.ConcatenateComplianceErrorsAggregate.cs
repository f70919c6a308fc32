/*
 * Implements a Telerik Reporting custom aggregate that collects compliance messages across report
 * rows and returns them as one multi-line text. Accumulate checks each row's four arguments and
 * turns failure codes into display text through WPF application resources, using the raw code when
 * no resource is found. It adds the results to three string sets held by the instance. Merge
 * combines another instance's sets into this one, and GetValue joins the sets into labelled
 * sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Telerik.Reporting;
using Telerik.Reporting.Expressions;

namespace QuaveTix
{
    public partial class ComplianceReport : Report
    {
        /// <summary>
        /// Report expressions call this aggregate by the Name given here.
        /// </summary>
        [AggregateFunction(Name = "ConcatenateComplianceErrors")]
        private class ConcatenateComplianceErrorsAggregate : IAggregateFunction
        {
            public void Init()
            {
            }

            public void Accumulate(object[] values)
            {
                // A row must supply exactly four values: two string sets, a nullable volume, and
                // an int footer selector. Any other shape throws before any set is changed.
                if (values == null || values.Length != 4 || !(values[0] is HashSet<string> dataValuesCertificationFailures) || !(values[1] is HashSet<string> dataValuesDataFailures) ||
                    !(values[3] is int compareValue))
                {
                    throw new ArgumentException("Unexpected aggregate arguments.", nameof(values));
                }

                // A null value gives no volume and a boxed double is unboxed. Any other type makes
                // this cast throw.
                double? maxSampleVolume = (double?) values[2];

                // Each certification failure is a space-separated code with an optional parameter.
                // For example, "IsNotEnoughLocations 5" gives code IsNotEnoughLocations and
                // parameter 5.
                foreach (string[] dataValuesCertificationFailure in dataValuesCertificationFailures.Select(newCertificationFailure =>
                    newCertificationFailure.Split(' ')))
                {
                    // Looks up the resource key Certification_Failure_<code> and shows the bare
                    // code when that key is missing.
                    string newCertificationFailureName = (string) Application.Current.TryFindResource($"Certification_Failure_{dataValuesCertificationFailure[0]}") ?? dataValuesCertificationFailure[0];
                    if (dataValuesCertificationFailure[0] == "IsOverLimit95Ucl")
                    {
                        // The translated text is used as a format string and receives the maximum
                        // sample volume with one decimal. For example, 12.345 becomes "12.3", with
                        // separators set by the current culture. A null volume fills the
                        // placeholder with an empty string.
                        newCertificationFailureName = string.Format(newCertificationFailureName,maxSampleVolume?.ToString("N1"));
                    }
                    else if (dataValuesCertificationFailure[0] == "IsNotEnoughLocations" && dataValuesCertificationFailure.Length == 2)
                    {
                        // When a count parameter is present, a separate resource takes the
                        // required number, and the generic text is not used.
                        newCertificationFailureName = string.Format((string) Application.Current.TryFindResource("Certification_Failure_IsNotEnoughLocations_NumberRequired"),
                            dataValuesCertificationFailure[1]);
                    }

                    if (!certificationFailures.Contains(newCertificationFailureName))
                    {
                        certificationFailures.Add(newCertificationFailureName);
                    }
                }

                // Data failures are single codes with no parameters and are translated with the
                // same key pattern.
                foreach (string dataValuesDataFailure in dataValuesDataFailures)
                {
                    string newDataFailureName = (string) Application.Current.TryFindResource($"Certification_Failure_{dataValuesDataFailure}") ?? dataValuesDataFailure;

                    if (!dataFailures.Contains(newDataFailureName))
                    {
                        dataFailures.Add(newDataFailureName);
                    }
                }

                string newFootName;
                // A value of 0 adds no footer. A value of 1 or 2 adds one of two notes. Any other
                // value throws, although this row's failures have already been recorded.
                switch (compareValue)
                {
                    case 0:
                        return;
                    case 1:
                        // ToString accepts a non-string resource, and the key itself is shown when
                        // the resource is missing.
                        newFootName = Application.Current.TryFindResource("Footer_EU_GMP_2022_Custom_Alarm_Limit")?.ToString() ??
                                      "Footer_EU_GMP_2022_Custom_Alarm_Limit";
                        break;
                    case 2:
                        newFootName = Application.Current.TryFindResource("Footer_EU_GMP_2022_Grade_D")?.ToString() ?? "Footer_EU_GMP_2022_Grade_D";
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(values), compareValue, "Unknown compare value.");
                }

                if (!footers.Contains(newFootName))
                {
                    footers.Add(newFootName);
                }
            }

            public void Merge(IAggregateFunction aggregateFunction)
            {
                // The cast throws if the other aggregate is a different type.
                ConcatenateComplianceErrorsAggregate aggregate = (ConcatenateComplianceErrorsAggregate) aggregateFunction;

                foreach (string certificationFailure in aggregate.certificationFailures.Where(certificationFailure => !certificationFailures.Contains(certificationFailure)))
                {
                    certificationFailures.Add(certificationFailure);
                }

                foreach (string dataFailure in aggregate.dataFailures.Where(dataFailure => !dataFailures.Contains(dataFailure)))
                {
                    dataFailures.Add(dataFailure);
                }

                foreach (string footer in aggregate.footers.Where(footer => !footers.Contains(footer)))
                {
                    footers.Add(footer);
                }
            }

            /// <summary>
            /// Each non-empty set becomes a section: a label line, then one entry per line. A blank
            /// line separates a section from the text before it, and empty sets produce an empty
            /// string. For example, one error plus one footer gives "&lt;errors
            /// label&gt;\r\n&lt;msg&gt;\r\n\r\n&lt;note label&gt;\r\n&lt;footer&gt;".
            /// </summary>
            public object GetValue()
            {
                string fullString = string.Empty;

                if (certificationFailures.Any())
                {
                    fullString += $"{Application.Current.TryFindResource("Label_Errors")}\r\n";
                    fullString += string.Join("\r\n", certificationFailures);
                }

                if (dataFailures.Any())
                {
                    if (!string.IsNullOrWhiteSpace(fullString))
                    {
                        fullString += "\r\n\r\n";
                    }

                    fullString += $"{Application.Current.TryFindResource("Label_Excluded_Samples")}\r\n";
                    fullString += string.Join("\r\n", dataFailures);
                }

                if (footers.Any())
                {
                    if (!string.IsNullOrWhiteSpace(fullString))
                    {
                        fullString += "\r\n\r\n";
                    }

                    fullString += $"{Application.Current.TryFindResource("Label_Note")}\r\n";
                    fullString += string.Join("\r\n", footers);
                }

                return fullString;
            }

            /// <summary>
            /// The sets hold final display text, so two codes with the same translation appear only
            /// once.
            /// </summary>
            private readonly HashSet<string> footers = new HashSet<string>();
            private readonly HashSet<string> certificationFailures = new HashSet<string>();
            private readonly HashSet<string> dataFailures = new HashSet<string>();
        }
    }
}
