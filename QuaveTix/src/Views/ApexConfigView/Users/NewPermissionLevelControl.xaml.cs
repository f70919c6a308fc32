/*
 * Edits one permission level shown in an overlay. It builds a tree of the level's screen
 * permissions, lets the user attach an Active Directory group to the level, and moves the level's
 * priority among the other levels. When the DataContext changes, the control clears its selected
 * groups, shapes the permission tree to fit the configuration version, and starts a query for all
 * AD groups. The static ActiveDirectoryHelper completion event then fills the available and
 * selected grids on the UI thread. Both closing buttons copy the sampleParam edit flag onto its
 * four sub-entries before the overlay is hidden.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using BrivaTia.v210.Concretes;
using QuaveTix.Authentication;
using QuaveTix.Helpers;
using QuaveTix.ViewModels;
using QuaveTix.ViewModels.Users;
using QuaveTix.Views.UserAuthentication;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Control = System.Windows.Controls.Control;

namespace QuaveTix.Views.ApexConfigView.Users
{
    public partial class NewPermissionLevelControl
    {
        /// <summary>
        /// Groups shown in the selected grid for the current level. Each entry is mirrored by name
        /// in PermissionLevel.UserGroup.adGroups, and every handler below that adds or removes an
        /// entry updates both lists. It is cleared on each DataContext change and refilled by the
        /// query completion handler.
        /// </summary>
        public readonly ObservableCollection<ActiveDirectoryGroupSummary> SelectedADGroups =
            new ObservableCollection<ActiveDirectoryGroupSummary>();

        /// <summary>
        /// Set to OK by the OK button and to None by the cancel button. Both buttons otherwise run
        /// the same steps, so this value is the only thing that tells them apart.
        /// </summary>
        public MessageBoxResult Result { get; private set; }

        /// <summary>
        /// Root nodes of the permission tree. The tree is rebuilt from the current level on every
        /// DataContext change and then bound to RadTreeListViewPermissions.
        /// </summary>
        private ObservableCollection<TreeItemUserGroupPermission> permissionLevelPermissions;

        /// <summary>
        /// Shared view model that supplies the settings, the configuration version check and the
        /// list of all user groups used for priority moves.
        /// </summary>
        private readonly GalriNorViewModelBase galriNorViewModelBase;
        /// <summary>
        /// Yields null when the DataContext is not a PermissionLevelViewModel. Every handler below
        /// dereferences it straight away, so they rely on the DataContext being a level with a
        /// UserGroup whenever they run.
        /// </summary>
        private PermissionLevelViewModel PermissionLevel => DataContext as PermissionLevelViewModel;
        /// <summary>
        /// Exposes the same UserGroups collection that the priority up and down handlers search for
        /// a neighbour to swap with.
        /// </summary>
        public ObservableCollection<PermissionLevelViewModel> PermissionLevels => galriNorViewModelBase.UserGroups;

        /// <summary>
        /// Takes the shared view model and wires the DataContext handler and the AD query
        /// completion handler. Nothing is built here: the tree and grids are filled only when a
        /// DataContext arrives.
        /// </summary>
        public NewPermissionLevelControl(GalriNorViewModelBase galriNorViewModelBase)
        {
            InitializeComponent();
            // Stored before any handler can run, because OnDataContextChanged reads Settings and
            // the configuration version from it.
            this.galriNorViewModelBase = galriNorViewModelBase;
            // All of the per-level setup hangs off this event, so assigning a new level as
            // DataContext is what rebuilds the control.
            DataContextChanged += OnDataContextChanged;
            // The completion event is static, so while this handler is attached the helper keeps a
            // reference to this control. It also fires for every query the helper finishes,
            // whether it was started here or by the refresh button.
            ActiveDirectoryHelper.ActiveDirectoryGroupSummaryQueryCompleted +=
                ActiveDirectoryHelperOnActiveDirectoryGroupSummaryQueryCompleted;
            // Detaching on Unloaded lets the control go once it leaves the visual tree. Any query
            // that completes while the control is unloaded is not applied to it.
            Unloaded += (sender, args) =>
            {
                ActiveDirectoryHelper.ActiveDirectoryGroupSummaryQueryCompleted -=
                    ActiveDirectoryHelperOnActiveDirectoryGroupSummaryQueryCompleted;
            };
            // Attaches the handler again when the control returns to the tree, without adding it
            // twice.
            Loaded += (sender, args) =>
            {
                // Removing first keeps a Loaded that follows the constructor's own subscription
                // from leaving two copies of the handler attached.
                ActiveDirectoryHelper.ActiveDirectoryGroupSummaryQueryCompleted -=
                    ActiveDirectoryHelperOnActiveDirectoryGroupSummaryQueryCompleted;
                ActiveDirectoryHelper.ActiveDirectoryGroupSummaryQueryCompleted +=
                    ActiveDirectoryHelperOnActiveDirectoryGroupSummaryQueryCompleted;
            };
        }

        /// <summary>
        /// Resets the control for a new level. It clears the selected groups, stops early when no
        /// AuthenticationParam is configured, sets which tabs are enabled, rebuilds the permission
        /// tree, binds it, and then starts the asynchronous AD group query whose result arrives in
        /// the completion handler.
        /// </summary>
        private void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Cleared before any early return, so a stale selection from the previous level is
            // never shown. The completion handler refills the list from the new level's adGroups.
            SelectedADGroups.Clear();
            // When the settings hold no AuthenticationParam the method returns here. The tree is
            // then not rebuilt, the grids are not marked busy, and no query is started.
            if (!(galriNorViewModelBase.Settings.authenticationParam is AuthenticationParam authenticationParam))
            {
                return;
            }

            // The AD groups tab is only disabled here. This branch never sets it back to enabled.
            if (!authenticationParam.enableUserADGroups)
            {
                TabItemADGroups.IsEnabled = false;
            }

            // A system group cannot have its configuration or permissions edited. The Permissions
            // tab is selected so that the user does not land on the disabled Configuration tab.
            if (PermissionLevel.UserGroup.IsSystem)
            {
                TabItemConfiguration.IsEnabled = false;
                RadTreeListViewPermissions.IsEnabled = false;
                TabItemPermissions.IsSelected = true;
            }
            else
            {
                // Re-enables both parts, because a system level shown earlier may have disabled
                // them.
                TabItemConfiguration.IsEnabled = true;
                RadTreeListViewPermissions.IsEnabled = true;
            }

            // Picks which tree shape to build. Only a result equal to true gives the fuller tree;
            // any other result falls through to the shorter one. The fuller tree adds networkPrint
            // under both export nodes of the record and report screens, and adds filterAuditTrails
            // and setAuditTrailComments to the report screen.
            if (galriNorViewModelBase.IsConfigurationVersionSupported("2.03") == true)
            {
                // Each leaf takes its Permissions object from the level's UserGroup. Nodes that
                // are given only ChildPermissions, such as this screen root, have no Permissions
                // of their own and only group their children.
                permissionLevelPermissions =
                    new ObservableCollection<TreeItemUserGroupPermission>(new[]
                    {
                        new TreeItemUserGroupPermission
                        {
                            // Main screen entries: start and stop, plus access to each of the
                            // three other screens.
                            Name = "mainScreenPermissions",
                            ChildPermissions = new[]
                            {
                                new TreeItemUserGroupPermission
                                {
                                    // Name is the key the tree shows for the row, and Permissions
                                    // is taken from the matching member of mainScreenPermissions.
                                    Name = "startStop", Permissions = PermissionLevel.UserGroup.mainScreenPermissions.startStop
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "dataRecordScreen",
                                    Permissions = PermissionLevel.UserGroup.mainScreenPermissions.dataRecordScreen
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "dataReportScreen",
                                    Permissions = PermissionLevel.UserGroup.mainScreenPermissions.dataReportScreen
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "settingScreen",
                                    Permissions = PermissionLevel.UserGroup.mainScreenPermissions.settingScreen
                                }
                            }
                        },
                        new TreeItemUserGroupPermission
                        {
                            Name = "dataRecordScreenPermissions",
                            ChildPermissions = new[]
                            {
                                new TreeItemUserGroupPermission
                                {
                                    // Record screen actions. exportDataRecords below has a
                                    // permission of its own and also per-target children, so it
                                    // acts as both a leaf and a parent.
                                    Name = "filterDataRecords",
                                    Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions.filterDataRecords
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "deleteAllDataRecords",
                                    Permissions =
                                        PermissionLevel.UserGroup.dataRecordScreenPermissions.deleteAllDataRecords
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "addTag",
                                    Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions.addTag
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "addReport",
                                    Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions.addReport
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "exportDataRecords",
                                    Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions.exportDataRecords
                                        .permission,
                                    ChildPermissions =
                                        new[]
                                        {
                                            new TreeItemUserGroupPermission
                                            {
                                                // Export targets for data records. In this branch
                                                // there are four of them, networkPrint included.
                                                Name = "usb",
                                                Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions
                                                    .exportDataRecords.usb
                                            },
                                            new TreeItemUserGroupPermission
                                            {
                                                Name = "print",
                                                Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions
                                                    .exportDataRecords.print
                                            },
                                            new TreeItemUserGroupPermission
                                            {
                                                Name = "cifs",
                                                Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions
                                                    .exportDataRecords.cifs
                                            },
                                            new TreeItemUserGroupPermission
                                            {
                                                Name = "networkPrint",
                                                Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions
                                                    .exportDataRecords.networkPrint
                                            }
                                        }
                                }
                            }
                        },
                        new TreeItemUserGroupPermission
                        {
                            Name = "dataReportScreenPermissions",
                            ChildPermissions = new[]
                            {
                                new TreeItemUserGroupPermission
                                {
                                    // Report screen actions. Only this branch includes the audit
                                    // trail filter and comment entries.
                                    Name = "filterDataReports",
                                    Permissions =
                                        PermissionLevel.UserGroup.dataReportScreenPermissions.filterDataReports
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "filterAuditTrails",
                                    Permissions =
                                        PermissionLevel.UserGroup.dataReportScreenPermissions.filterAuditTrails
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "setAuditTrailComments",
                                    Permissions =
                                        PermissionLevel.UserGroup.dataReportScreenPermissions.setAuditTrailComments
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "deleteAllDataReports",
                                    Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                        .deleteAllDataReports
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "deleteDataReport",
                                    Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions.deleteDataReport
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "exportDataReports",
                                    Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions.exportDataReports
                                        .permission,
                                    ChildPermissions =
                                        new[]
                                        {
                                            new TreeItemUserGroupPermission
                                            {
                                                // Export targets for data reports, networkPrint
                                                // included in this branch.
                                                Name = "usb",
                                                Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                                    .exportDataReports.usb
                                            },
                                            new TreeItemUserGroupPermission
                                            {
                                                Name = "print",
                                                Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                                    .exportDataReports.print
                                            },
                                            new TreeItemUserGroupPermission
                                            {
                                                Name = "cifs",
                                                Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                                    .exportDataReports.cifs
                                            },
                                            new TreeItemUserGroupPermission
                                            {
                                                Name = "networkPrint",
                                                Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                                    .exportDataReports.networkPrint
                                            }
                                        }
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "exportAuditTrails",
                                    Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                        .exportAuditTrails.permission,
                                    ChildPermissions =
                                        new[]
                                        {
                                            new TreeItemUserGroupPermission
                                            {
                                                // Audit trail export offers only usb and cifs, and
                                                // both branches build it the same way.
                                                Name = "usb",
                                                Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                                    .exportAuditTrails.usb
                                            },
                                            new TreeItemUserGroupPermission
                                            {
                                                Name = "cifs",
                                                Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                                    .exportAuditTrails.cifs
                                            }
                                        }
                                }
                            }
                        },
                        new TreeItemUserGroupPermission
                        {
                            Name = "settingScreenPermissions",
                            ChildPermissions = new[]
                            {
                                new TreeItemUserGroupPermission
                                {
                                    // The four sampleParam children get a Name but no Permissions,
                                    // so the tree cannot edit them directly.
                                    // UpdateSampleParamPermissions sets their edit flags from this
                                    // parent's edit flag when the overlay closes.
                                    Name = "sampleParam",
                                    Permissions = PermissionLevel.UserGroup.settingScreenPermissions.sampleParam
                                        .permission,
                                    ChildPermissions = new[]
                                    {
                                        new TreeItemUserGroupPermission
                                            {Name = "locations"},
                                        new TreeItemUserGroupPermission
                                            {Name = "presets"}, new TreeItemUserGroupPermission
                                            {Name = "samplePlans"}, new TreeItemUserGroupPermission
                                            {Name = "certifications"}
                                    }
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "users", Permissions = PermissionLevel.UserGroup.settingScreenPermissions.users
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "connectivity",
                                    ChildPermissions = new[]
                                    {
                                        new TreeItemUserGroupPermission
                                        {
                                            // Connectivity and instrument are grouping nodes
                                            // without Permissions. Only their children hold
                                            // editable entries.
                                            Name = "ethernetWifi",
                                            Permissions =
                                                PermissionLevel.UserGroup.settingScreenPermissions.connectivity
                                                    .ethernetWifi
                                        },
                                        new TreeItemUserGroupPermission
                                        {
                                            Name = "adCifsThirdParty",
                                            Permissions =
                                                PermissionLevel.UserGroup.settingScreenPermissions.connectivity
                                                    .adCifsThirdParty
                                        }
                                    }
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "instrument",
                                    ChildPermissions = new[]
                                    {
                                        new TreeItemUserGroupPermission
                                        {
                                            // Instrument settings, split into five separately
                                            // controlled entries.
                                            Name = "time",
                                            Permissions =
                                                PermissionLevel.UserGroup.settingScreenPermissions.instrument.time
                                        },
                                        new TreeItemUserGroupPermission
                                        {
                                            Name = "audioVisual",
                                            Permissions =
                                                PermissionLevel.UserGroup.settingScreenPermissions.instrument
                                                    .audioVisual
                                        },
                                        new TreeItemUserGroupPermission
                                        {
                                            Name = "options",
                                            Permissions =
                                                PermissionLevel.UserGroup.settingScreenPermissions.instrument.options
                                        },
                                        new TreeItemUserGroupPermission
                                        {
                                            Name = "output",
                                            Permissions =
                                                PermissionLevel.UserGroup.settingScreenPermissions.instrument.output
                                        },
                                        new TreeItemUserGroupPermission
                                        {
                                            Name = "configuration",
                                            Permissions =
                                                PermissionLevel.UserGroup.settingScreenPermissions.instrument
                                                    .configuration
                                        }
                                    }
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "service",
                                    Permissions =
                                        PermissionLevel.UserGroup.settingScreenPermissions.service
                                }
                            }
                        }
                    });
            }
            else
            {
                // Shorter tree for configurations that fail the version check. It is the same as
                // the fuller tree except for the missing networkPrint, filterAuditTrails and
                // setAuditTrailComments nodes.
                permissionLevelPermissions =
                    new ObservableCollection<TreeItemUserGroupPermission>(new[]
                    {
                        new TreeItemUserGroupPermission
                        {
                            // Main screen entries are the same in both branches.
                            Name = "mainScreenPermissions",
                            ChildPermissions = new[]
                            {
                                new TreeItemUserGroupPermission
                                {
                                    // Leaf bound to mainScreenPermissions.startStop, the same as
                                    // in the fuller tree.
                                    Name = "startStop", Permissions = PermissionLevel.UserGroup.mainScreenPermissions.startStop
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "dataRecordScreen",
                                    Permissions = PermissionLevel.UserGroup.mainScreenPermissions.dataRecordScreen
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "dataReportScreen",
                                    Permissions = PermissionLevel.UserGroup.mainScreenPermissions.dataReportScreen
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "settingScreen",
                                    Permissions = PermissionLevel.UserGroup.mainScreenPermissions.settingScreen
                                }
                            }
                        },
                        new TreeItemUserGroupPermission
                        {
                            Name = "dataRecordScreenPermissions",
                            ChildPermissions = new[]
                            {
                                new TreeItemUserGroupPermission
                                {
                                    // Record screen actions, with three export targets under
                                    // exportDataRecords in this branch.
                                    Name = "filterDataRecords",
                                    Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions.filterDataRecords
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "deleteAllDataRecords",
                                    Permissions =
                                        PermissionLevel.UserGroup.dataRecordScreenPermissions.deleteAllDataRecords
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "addTag",
                                    Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions.addTag
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "addReport",
                                    Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions.addReport
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "exportDataRecords",
                                    Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions.exportDataRecords
                                        .permission,
                                    ChildPermissions =
                                        new[]
                                        {
                                            new TreeItemUserGroupPermission
                                            {
                                                // Export targets here are limited to usb, print and
                                                // cifs.
                                                Name = "usb",
                                                Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions
                                                    .exportDataRecords.usb
                                            },
                                            new TreeItemUserGroupPermission
                                            {
                                                Name = "print",
                                                Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions
                                                    .exportDataRecords.print
                                            },
                                            new TreeItemUserGroupPermission
                                            {
                                                Name = "cifs",
                                                Permissions = PermissionLevel.UserGroup.dataRecordScreenPermissions
                                                    .exportDataRecords.cifs
                                            }
                                        }
                                }
                            }
                        },
                        new TreeItemUserGroupPermission
                        {
                            Name = "dataReportScreenPermissions",
                            ChildPermissions = new[]
                            {
                                new TreeItemUserGroupPermission
                                {
                                    // Report screen actions without the audit trail filter and
                                    // comment entries.
                                    Name = "filterDataReports",
                                    Permissions =
                                        PermissionLevel.UserGroup.dataReportScreenPermissions.filterDataReports
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "deleteAllDataReports",
                                    Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                        .deleteAllDataReports
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "deleteDataReport",
                                    Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions.deleteDataReport
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "exportDataReports",
                                    Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions.exportDataReports
                                        .permission,
                                    ChildPermissions =
                                        new[]
                                        {
                                            new TreeItemUserGroupPermission
                                            {
                                                // Report export targets limited to usb, print and
                                                // cifs.
                                                Name = "usb",
                                                Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                                    .exportDataReports.usb
                                            },
                                            new TreeItemUserGroupPermission
                                            {
                                                Name = "print",
                                                Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                                    .exportDataReports.print
                                            },
                                            new TreeItemUserGroupPermission
                                            {
                                                Name = "cifs",
                                                Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                                    .exportDataReports.cifs
                                            }
                                        }
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "exportAuditTrails",
                                    Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                        .exportAuditTrails.permission,
                                    ChildPermissions =
                                        new[]
                                        {
                                            new TreeItemUserGroupPermission
                                            {
                                                // Audit trail export targets, the same as in the
                                                // fuller tree.
                                                Name = "usb",
                                                Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                                    .exportAuditTrails.usb
                                            },
                                            new TreeItemUserGroupPermission
                                            {
                                                Name = "cifs",
                                                Permissions = PermissionLevel.UserGroup.dataReportScreenPermissions
                                                    .exportAuditTrails.cifs
                                            }
                                        }
                                }
                            }
                        },
                        new TreeItemUserGroupPermission
                        {
                            Name = "settingScreenPermissions",
                            ChildPermissions = new[]
                            {
                                new TreeItemUserGroupPermission
                                {
                                    // Name-only children again. Their edit flags follow the parent
                                    // through UpdateSampleParamPermissions.
                                    Name = "sampleParam",
                                    Permissions = PermissionLevel.UserGroup.settingScreenPermissions.sampleParam
                                        .permission,
                                    ChildPermissions = new[]
                                    {
                                        new TreeItemUserGroupPermission
                                            {Name = "locations"},
                                        new TreeItemUserGroupPermission
                                            {Name = "presets"}, new TreeItemUserGroupPermission
                                            {Name = "samplePlans"}, new TreeItemUserGroupPermission
                                            {Name = "certifications"}
                                    }
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "users", Permissions = PermissionLevel.UserGroup.settingScreenPermissions.users
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "connectivity",
                                    ChildPermissions = new[]
                                    {
                                        new TreeItemUserGroupPermission
                                        {
                                            // Connectivity children, the same as in the fuller
                                            // tree.
                                            Name = "ethernetWifi",
                                            Permissions =
                                                PermissionLevel.UserGroup.settingScreenPermissions.connectivity
                                                    .ethernetWifi
                                        },
                                        new TreeItemUserGroupPermission
                                        {
                                            Name = "adCifsThirdParty",
                                            Permissions =
                                                PermissionLevel.UserGroup.settingScreenPermissions.connectivity
                                                    .adCifsThirdParty
                                        }
                                    }
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "instrument",
                                    ChildPermissions = new[]
                                    {
                                        new TreeItemUserGroupPermission
                                        {
                                            // Instrument children, the same as in the fuller tree.
                                            Name = "time",
                                            Permissions =
                                                PermissionLevel.UserGroup.settingScreenPermissions.instrument.time
                                        },
                                        new TreeItemUserGroupPermission
                                        {
                                            Name = "audioVisual",
                                            Permissions =
                                                PermissionLevel.UserGroup.settingScreenPermissions.instrument
                                                    .audioVisual
                                        },
                                        new TreeItemUserGroupPermission
                                        {
                                            Name = "options",
                                            Permissions =
                                                PermissionLevel.UserGroup.settingScreenPermissions.instrument.options
                                        },
                                        new TreeItemUserGroupPermission
                                        {
                                            Name = "output",
                                            Permissions =
                                                PermissionLevel.UserGroup.settingScreenPermissions.instrument.output
                                        },
                                        new TreeItemUserGroupPermission
                                        {
                                            Name = "configuration",
                                            Permissions =
                                                PermissionLevel.UserGroup.settingScreenPermissions.instrument
                                                    .configuration
                                        }
                                    }
                                },
                                new TreeItemUserGroupPermission
                                {
                                    Name = "service",
                                    Permissions =
                                        PermissionLevel.UserGroup.settingScreenPermissions
                                            .service
                                }
                            }
                        }
                    });
            }

            // Binding a new collection replaces the whole tree, so no nodes from the previous
            // level remain.
            RadTreeListViewPermissions.ItemsSource = permissionLevelPermissions;

            // Both grids show as busy until the completion handler clears the flags on the UI
            // thread.
            AvailableADGroupsGridView.IsBusy = true;
            SelectedADGroupsGridView.IsBusy = true;
            // Starts the query without credentials. The result is delivered through the static
            // completion event, not through a return value.
            ActiveDirectoryHelper.QueryAllGroups();
        }

        /// <summary>
        /// Merges the query result with the level's stored group names and binds both grids. It
        /// runs for every completed query, so it has to cope with names that are already in
        /// SelectedADGroups.
        /// </summary>
        private void ActiveDirectoryHelperOnActiveDirectoryGroupSummaryQueryCompleted(object sender,
            ActiveDirectoryGroupSummaryQueryCompletedEventArgs e)
        {
            // The event may be raised off the UI thread. Invoke runs the grid and collection
            // updates on the dispatcher and waits for them to finish before returning.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Walks the names stored on the level, not the query result, so a stored group
                // still appears as selected even when the directory no longer reports it.
                foreach (string selectedADGroup in PermissionLevel.UserGroup.adGroups)
                {
                    // Matching is by exact name. For example, a stored name of "Ops" finds the
                    // summary named "Ops" in the result and reuses that object.
                    var availableADGroup =
                        e.ActiveDirectoryGroupSummaries.FirstOrDefault(a => a.Name == selectedADGroup);
                    // A stored name that is absent from the result gets a summary with only its
                    // Name set. That summary is added to the result so it also appears in the
                    // available grid.
                    if (availableADGroup == null)
                    {
                        availableADGroup = new ActiveDirectoryGroupSummary {Name = selectedADGroup};
                        e.ActiveDirectoryGroupSummaries.Add(availableADGroup);
                    }

                    // The check is by name rather than by reference, because a later refresh
                    // produces new summary objects for groups that are already selected.
                    if (!SelectedADGroups.Any(ad => ad.Name == availableADGroup.Name))
                    {
                        SelectedADGroups.Add(availableADGroup);
                    }
                }

                // The result list itself is bound, including any summaries added above for stored
                // names.
                AvailableADGroupsGridView.ItemsSource = e.ActiveDirectoryGroupSummaries;

                // Rebinding the same collection on each completion is harmless, since it is the
                // same instance every time.
                SelectedADGroupsGridView.ItemsSource = SelectedADGroups;


                // Cleared last, after both ItemsSource assignments, so the busy state lasts until
                // the grids hold the new data.
                AvailableADGroupsGridView.IsBusy = false;
                SelectedADGroupsGridView.IsBusy = false;
            });
        }

        /// <summary>
        /// Moves highlighted available groups into the selection and into adGroups. Once the
        /// selection holds one group the method returns, so a level never gets more than one group
        /// from here. For example, with an empty selection and two highlighted rows, the first row
        /// is added and the loop stops on the second.
        /// </summary>
        private void AddFocusedAvailableADGroup_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // ToList takes a snapshot of the highlighted rows before the selection changes.
            foreach (ActiveDirectoryGroupSummary activeDirectoryGroupSummary in AvailableADGroupsGridView.SelectedItems
                .Cast<ActiveDirectoryGroupSummary>()
                .ToList())
            {
                // Checked before adding, so the one-group limit also stops the method right away
                // when a group is already selected.
                if (SelectedADGroups.Count >= 1)
                {
                    return;
                }

                // Contains uses reference equality unless the summary type overrides it. The name
                // check on adGroups below keeps the stored names free of duplicates.
                if (!SelectedADGroups.Contains(activeDirectoryGroupSummary))
                {
                    SelectedADGroups.Add(activeDirectoryGroupSummary);
                }

                // adGroups is the list kept on the level's UserGroup, so the chosen name stays
                // with the level after the overlay closes.
                if (!PermissionLevel.UserGroup.adGroups.Contains(activeDirectoryGroupSummary.Name))
                {
                    PermissionLevel.UserGroup.adGroups.Add(activeDirectoryGroupSummary.Name);
                }
            }
        }

        /// <summary>
        /// Clears the whole selection, whatever rows are highlighted, and drops each removed name
        /// from the level's adGroups.
        /// </summary>
        private void RemoveFocusedSelectedADGroup_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Iterates a reversed copy so that removing from the live collection does not disturb
            // the loop.
            foreach (ActiveDirectoryGroupSummary activeDirectoryGroupSummary in SelectedADGroups.ToList().AsEnumerable()
                .Reverse())
            {
                // Each name is removed from adGroups only when present, so names already missing
                // are skipped without error.
                SelectedADGroups.Remove(activeDirectoryGroupSummary);
                if (PermissionLevel.UserGroup.adGroups.Contains(activeDirectoryGroupSummary.Name))
                {
                    PermissionLevel.UserGroup.adGroups.Remove(activeDirectoryGroupSummary.Name);
                }
            }
        }

        /// <summary>
        /// Swaps priority with the level whose priority is one lower. For example, a level at
        /// priority 3 finds the group at 2; that group becomes 3 and this level becomes 2. Groups
        /// with userGroupNumber 0 are never chosen as the partner here.
        /// </summary>
        private void MovePermissionLevelPriorityUp_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // FirstOrDefault takes the first match, so if two groups share the target priority
            // only one of them is swapped.
            var userGroup = galriNorViewModelBase.UserGroups
                .FirstOrDefault(i => i.UserGroup.userGroupNumber != 0 &&
                                     i.UserGroup.priority == PermissionLevel.UserGroup.priority - 1);

            // No partner means the level already sits at the edge of the range, or its neighbour
            // is excluded, so nothing changes.
            if (userGroup == null)
            {
                return;
            }

            // The partner is changed first and then this level, so the two exchange values and no
            // priority is left unused.
            userGroup.UserGroup.priority++;
            PermissionLevel.UserGroup.priority--;

            // Clearing the descriptors and adding one on PriorityColumn makes the grid sort again
            // by the changed priorities.
            PermissionLevelsGridView.SortDescriptors.Clear();
            PermissionLevelsGridView.SortDescriptors.Add(new ColumnSortDescriptor {Column = PriorityColumn});
        }

        /// <summary>
        /// The mirror of the up move. It swaps with the group at priority + 1 and never picks a
        /// group with userGroupNumber 1. For example, a level at 2 and a group at 3 end up at 3 and
        /// 2.
        /// </summary>
        private void MovePermissionLevelPriorityDown_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The search runs over the same shared collection as the up move.
            var userGroup = galriNorViewModelBase.UserGroups
                .FirstOrDefault(i => i.UserGroup.userGroupNumber != 1 &&
                                     i.UserGroup.priority == PermissionLevel.UserGroup.priority + 1);

            if (userGroup == null)
            {
                return;
            }

            // Decrements the partner and increments this level, the reverse of the up move.
            userGroup.UserGroup.priority--;
            PermissionLevel.UserGroup.priority++;

            // The grid is re-sorted for the same reason as in the up move.
            PermissionLevelsGridView.SortDescriptors.Clear();
            PermissionLevelsGridView.SortDescriptors.Add(new ColumnSortDescriptor {Column = PriorityColumn});
        }


        /// <summary>
        /// Asks for AD credentials in a modal dialog and then runs the query with them. The result
        /// arrives in the same completion handler as the startup query.
        /// </summary>
        private void RefreshAvailableADGroups_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The dialog is pre-filled with the computer's domain and the signed-in user name,
            // with empty strings used in place of null values.
            var adAuthenticationViewModel = new ADAuthenticationViewModel
            {Domain = ActiveDirectoryHelper.GetComputerDomainName() ?? string.Empty,
             Username = AuthenticationService.Current.AuthenticatedUsername ?? string.Empty,};
            // The dialog edits this view model directly, so its fields hold what the user entered
            // once the dialog closes.
            var loginWindow = new ADUserLoginWindow {DataContext = adAuthenticationViewModel};
            loginWindow.ShowDialogWithParent(this);

            // Only a result equal to false stops here. The query then runs with whatever the
            // dialog left in the view model.
            if (adAuthenticationViewModel.IsLoginSuccessful == false)
            {
                return;
            }

            // The grids stay busy until the completion handler clears the flags.
            AvailableADGroupsGridView.IsBusy = true;
            SelectedADGroupsGridView.IsBusy = true;
            // Passes the entered domain, the Secure flag, the user name and the password, along
            // with a final true flag.
            ActiveDirectoryHelper.QueryAllGroups(
                adAuthenticationViewModel.Domain,
                adAuthenticationViewModel.Secure,
                adAuthenticationViewModel.Username,
                adAuthenticationViewModel.Password,
                true);
        }

        /// <summary>
        /// Lets the user type a group name and makes it the level's only group. It replaces any
        /// existing selection, looks up the group's user count, and records the name on the level.
        /// </summary>
        private void AddManualADGroup_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Starts with an empty name, so closing the dialog without typing anything makes the
            // check below return.
            var newActiveDirectoryGroupSummary = new ActiveDirectoryGroupSummary {Name = string.Empty};
            var newADUserGroupWindow = new NewADUserGroupWindow {DataContext = newActiveDirectoryGroupSummary};
            // The modal dialog writes the typed name into the summary through its DataContext.
            newADUserGroupWindow.ShowDialogWithParent(this);

            // An empty or whitespace-only name leaves the selection and adGroups unchanged.
            if (string.IsNullOrWhiteSpace(newActiveDirectoryGroupSummary.Name))
            {
                return;
            }

            // Removes every current group from both lists, the same as the remove button, so the
            // manual entry becomes the single selected group.
            foreach (ActiveDirectoryGroupSummary activeDirectoryGroupSummary in SelectedADGroups.ToList().AsEnumerable()
                .Reverse())
            {
                SelectedADGroups.Remove(activeDirectoryGroupSummary);
                if (PermissionLevel.UserGroup.adGroups.Contains(activeDirectoryGroupSummary.Name))
                {
                    PermissionLevel.UserGroup.adGroups.Remove(activeDirectoryGroupSummary.Name);
                }
            }

            // The lookup only fills in UserCount. When the group is not found, the entry is still
            // added with its default count.
            var adGroup = ActiveDirectoryHelper.QueryGroup(newActiveDirectoryGroupSummary.Name);
            if (adGroup != null)
            {
                // Copies just the count, so the entry keeps the name exactly as the user typed it.
                newActiveDirectoryGroupSummary.UserCount = adGroup.UserCount;
            }

            // No duplicate check is needed, because both lists were emptied above.
            SelectedADGroups.Add(newActiveDirectoryGroupSummary);
            PermissionLevel.UserGroup.adGroups.Add(newActiveDirectoryGroupSummary.Name);
        }

        /// <summary>
        /// Closes with an OK result after syncing the sampleParam sub-entries.
        /// </summary>
        private void OkButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Set before the overlay is hidden.
            Result = MessageBoxResult.OK;
            // Must run before the overlay is hidden, so the sub-entries already agree with the
            // parent by the time the overlay closes.
            UpdateSampleParamPermissions();
            this.HideOverlay();
        }

        /// <summary>
        /// Runs the same sync and hide as OK but leaves Result as None. Edits made to the level
        /// while the overlay was open are not rolled back here.
        /// </summary>
        private void ButtonCancel_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // None is the value that marks this close as a cancel.
            Result = MessageBoxResult.None;
            UpdateSampleParamPermissions();
            this.HideOverlay();
        }

        /// <summary>
        /// Copies the sampleParam edit flag onto locations, presets, samplePlans and
        /// certifications. These four have no editable rows of their own in the tree.
        /// </summary>
        private void UpdateSampleParamPermissions()
        {
            // Only a value equal to true counts. For example, if the flag is false or unset, the
            // else branch sets all four sub-entries to false.
            if (PermissionLevel.UserGroup.settingScreenPermissions.sampleParam.permission.edit == true)
            {
                // Each sub-entry takes true, so they all match the parent.
                PermissionLevel.UserGroup.settingScreenPermissions.sampleParam.locations.edit = true;
                PermissionLevel.UserGroup.settingScreenPermissions.sampleParam.presets.edit = true;
                PermissionLevel.UserGroup.settingScreenPermissions.sampleParam.samplePlans.edit = true;
                PermissionLevel.UserGroup.settingScreenPermissions.sampleParam.certifications.edit = true;
            }
            else
            {
                // Cleared together, so no sub-entry stays editable once the parent is not.
                PermissionLevel.UserGroup.settingScreenPermissions.sampleParam.locations.edit = false;
                PermissionLevel.UserGroup.settingScreenPermissions.sampleParam.presets.edit = false;
                PermissionLevel.UserGroup.settingScreenPermissions.sampleParam.samplePlans.edit = false;
                PermissionLevel.UserGroup.settingScreenPermissions.sampleParam.certifications.edit = false;
            }
        }

        /// <summary>
        /// Passes the typed text to Telerik's SearchByText command, aimed at the available groups
        /// grid only.
        /// </summary>
        private void ADGroups_OnSearchTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // When the event source is not a RadWatermarkTextBox the text is null and the command
            // runs with a null parameter. When the command is not a RoutedUICommand nothing runs.
            var searchText = (e.OriginalSource as RadWatermarkTextBox)?.Text;
            (RadGridViewCommands.SearchByText as RoutedUICommand)?.Execute(searchText, AvailableADGroupsGridView);
        }
    }
}
