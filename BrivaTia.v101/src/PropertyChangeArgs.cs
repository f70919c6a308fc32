/*
 * Keeps one shared PropertyChangedEventArgs per property name, so code that raises property-change
 * notifications can pass a ready-made instance instead of allocating a new one on every change.
 * Each of the 305 entries is a static readonly field whose identifier matches, character for
 * character, the string given to its constructor. All instances are built together during type
 * initialization, before any field is first read. After that nothing in the class changes, so
 * fields can be read in any order and from any caller without setup. A listener that reads
 * PropertyName from one of these objects gets exactly that field's string.
 */
using System.ComponentModel;

/// <summary>
/// Being static, the class cannot be instantiated and holds only fields, with no lookup from a
/// string to an instance. Code that has only a name at run time cannot get the matching object here
/// and must reference the field directly. Entries are sorted alphabetically without regard to case;
/// adding a name in its sorted place shows at once whether it, or a case variant of it, already
/// exists.
/// </summary>
internal static class PropertyChangeArgs {
    /// <summary>
    /// Every field follows this pattern. Readonly stops the field from being pointed at another
    /// object, and PropertyName has no setter, so one instance can be handed out by any number of
    /// raisers without one caller's use affecting another. Passing PropertyChangeArgs.accountType
    /// to a PropertyChanged invocation delivers PropertyName "accountType".
    /// </summary>
    internal static readonly PropertyChangedEventArgs accountType = new PropertyChangedEventArgs( "accountType" );
    internal static readonly PropertyChangedEventArgs acPresent = new PropertyChangedEventArgs( "acPresent" );
    internal static readonly PropertyChangedEventArgs adConfig = new PropertyChangedEventArgs( "adConfig" );
    internal static readonly PropertyChangedEventArgs admin = new PropertyChangedEventArgs( "admin" );
    internal static readonly PropertyChangedEventArgs airflow = new PropertyChangedEventArgs( "airflow" );
    internal static readonly PropertyChangedEventArgs alarm = new PropertyChangedEventArgs( "alarm" );
    /// <summary>
    /// The alarm High/Low Enable and Threshold names are four independent notifications. Raising
    /// alarmHighThreshold does not also report alarmHighEnable, so code that changes both values
    /// must raise both.
    /// </summary>
    internal static readonly PropertyChangedEventArgs alarmHighEnable = new PropertyChangedEventArgs( "alarmHighEnable" );
    internal static readonly PropertyChangedEventArgs alarmHighThreshold = new PropertyChangedEventArgs( "alarmHighThreshold" );
    internal static readonly PropertyChangedEventArgs alarmLowEnable = new PropertyChangedEventArgs( "alarmLowEnable" );
    internal static readonly PropertyChangedEventArgs alarmLowThreshold = new PropertyChangedEventArgs( "alarmLowThreshold" );
    internal static readonly PropertyChangedEventArgs alarmSound = new PropertyChangedEventArgs( "alarmSound" );
    /// <summary>
    /// The name here is the literal text "all", not null or an empty string. A listener that treats
    /// only null or empty PropertyName as meaning every property sees this as one ordinary name,
    /// unless it compares against "all" itself.
    /// </summary>
    internal static readonly PropertyChangedEventArgs all = new PropertyChangedEventArgs( "all" );
    internal static readonly PropertyChangedEventArgs analogData = new PropertyChangedEventArgs( "analogData" );
    internal static readonly PropertyChangedEventArgs analogEnables = new PropertyChangedEventArgs( "analogEnables" );
    internal static readonly PropertyChangedEventArgs analogLabels = new PropertyChangedEventArgs( "analogLabels" );
    internal static readonly PropertyChangedEventArgs analogUnits = new PropertyChangedEventArgs( "analogUnits" );
    internal static readonly PropertyChangedEventArgs area = new PropertyChangedEventArgs( "area" );
    internal static readonly PropertyChangedEventArgs areaUnits = new PropertyChangedEventArgs( "areaUnits" );
    internal static readonly PropertyChangedEventArgs audioParam = new PropertyChangedEventArgs( "audioParam" );
    internal static readonly PropertyChangedEventArgs authentication = new PropertyChangedEventArgs( "authentication" );
    internal static readonly PropertyChangedEventArgs authenticationParam = new PropertyChangedEventArgs( "authenticationParam" );
    internal static readonly PropertyChangedEventArgs autoAuth = new PropertyChangedEventArgs( "autoAuth" );
    internal static readonly PropertyChangedEventArgs autoLock = new PropertyChangedEventArgs( "autoLock" );
    internal static readonly PropertyChangedEventArgs autoLogout = new PropertyChangedEventArgs( "autoLogout" );
    internal static readonly PropertyChangedEventArgs badFlow = new PropertyChangedEventArgs( "badFlow" );
    internal static readonly PropertyChangedEventArgs baseDN = new PropertyChangedEventArgs( "baseDN" );
    internal static readonly PropertyChangedEventArgs batch = new PropertyChangedEventArgs( "batch" );
    /// <summary>
    /// BatchName is one of the PascalCase entries mixed in among camelCase ones. The case of the
    /// identifier is kept exactly in the string, so the notification carries "BatchName" with a
    /// capital B.
    /// </summary>
    internal static readonly PropertyChangedEventArgs BatchName = new PropertyChangedEventArgs( "BatchName" );
    internal static readonly PropertyChangedEventArgs batteryChargeCycles = new PropertyChangedEventArgs( "batteryChargeCycles" );
    internal static readonly PropertyChangedEventArgs batteryCount = new PropertyChangedEventArgs( "batteryCount" );
    internal static readonly PropertyChangedEventArgs batteryFuel = new PropertyChangedEventArgs( "batteryFuel" );
    internal static readonly PropertyChangedEventArgs batteryTemperature = new PropertyChangedEventArgs( "batteryTemperature" );
    internal static readonly PropertyChangedEventArgs batteryTimeToCharge = new PropertyChangedEventArgs( "batteryTimeToCharge" );
    internal static readonly PropertyChangedEventArgs batteryTimeToDischarge = new PropertyChangedEventArgs( "batteryTimeToDischarge" );
    internal static readonly PropertyChangedEventArgs baud = new PropertyChangedEventArgs( "baud" );
    internal static readonly PropertyChangedEventArgs beepSound = new PropertyChangedEventArgs( "beepSound" );
    internal static readonly PropertyChangedEventArgs bluetooth = new PropertyChangedEventArgs( "bluetooth" );
    internal static readonly PropertyChangedEventArgs bluetoothParam = new PropertyChangedEventArgs( "bluetoothParam" );
    internal static readonly PropertyChangedEventArgs brightness = new PropertyChangedEventArgs( "brightness" );
    /// <summary>
    /// CalAt sorts ahead of calDue because the ordering ignores case: comparing "calat" with
    /// "caldue", the fourth letter a comes before d.
    /// </summary>
    internal static readonly PropertyChangedEventArgs CalAt = new PropertyChangedEventArgs( "CalAt" );
    internal static readonly PropertyChangedEventArgs calDue = new PropertyChangedEventArgs( "calDue" );
    internal static readonly PropertyChangedEventArgs calibration = new PropertyChangedEventArgs( "calibration" );
    internal static readonly PropertyChangedEventArgs calibrationReminder = new PropertyChangedEventArgs( "calibrationReminder" );
    internal static readonly PropertyChangedEventArgs channelData = new PropertyChangedEventArgs( "channelData" );
    internal static readonly PropertyChangedEventArgs channelEnable = new PropertyChangedEventArgs( "channelEnable" );
    internal static readonly PropertyChangedEventArgs channelEnables = new PropertyChangedEventArgs( "channelEnables" );
    internal static readonly PropertyChangedEventArgs channelIndex = new PropertyChangedEventArgs( "channelIndex" );
    /// <summary>
    /// channelLabels and the next entry, ChannelLabels, differ only in the first letter. They are
    /// two separate objects with two separate strings. An ordinal comparison of PropertyName
    /// matches only one of them, while a case-insensitive comparison would match both, so the field
    /// chosen must match the comparison the listener uses.
    /// </summary>
    internal static readonly PropertyChangedEventArgs channelLabels = new PropertyChangedEventArgs( "channelLabels" );
    internal static readonly PropertyChangedEventArgs ChannelLabels = new PropertyChangedEventArgs( "ChannelLabels" );
    /// <summary>
    /// channelMax and ChannelMax form another pair that differs only in case. Raising one does not
    /// report the other, and each carries its own spelling in PropertyName.
    /// </summary>
    internal static readonly PropertyChangedEventArgs channelMax = new PropertyChangedEventArgs( "channelMax" );
    internal static readonly PropertyChangedEventArgs ChannelMax = new PropertyChangedEventArgs( "ChannelMax" );
    internal static readonly PropertyChangedEventArgs ChannelParam = new PropertyChangedEventArgs( "ChannelParam" );
    internal static readonly PropertyChangedEventArgs ChannelThreshold = new PropertyChangedEventArgs( "ChannelThreshold" );
    internal static readonly PropertyChangedEventArgs cifsConfig = new PropertyChangedEventArgs( "cifsConfig" );
    internal static readonly PropertyChangedEventArgs classOrGrade = new PropertyChangedEventArgs( "classOrGrade" );
    internal static readonly PropertyChangedEventArgs column = new PropertyChangedEventArgs( "column" );
    internal static readonly PropertyChangedEventArgs command = new PropertyChangedEventArgs( "command" );
    internal static readonly PropertyChangedEventArgs commStatus = new PropertyChangedEventArgs( "commStatus" );
    internal static readonly PropertyChangedEventArgs connected = new PropertyChangedEventArgs( "connected" );
    /// <summary>
    /// The names cumuDiff and cumuOrDiff, like rawNorm and rawOrNorm further down, are distinct
    /// strings. A listener keyed on one does not react to the other.
    /// </summary>
    internal static readonly PropertyChangedEventArgs countOrWarningOrAlarm = new PropertyChangedEventArgs( "countOrWarningOrAlarm" );
    internal static readonly PropertyChangedEventArgs cpuLoad = new PropertyChangedEventArgs( "cpuLoad" );
    internal static readonly PropertyChangedEventArgs cumuDiff = new PropertyChangedEventArgs( "cumuDiff" );
    internal static readonly PropertyChangedEventArgs cumuOrDiff = new PropertyChangedEventArgs( "cumuOrDiff" );
    /// <summary>
    /// The Current entries (Batch, Location, Recipe, Room, User) all start with a capital letter.
    /// Their strings keep that capital, so a listener comparing against "currentUser" in lowercase
    /// would not match the field below.
    /// </summary>
    internal static readonly PropertyChangedEventArgs CurrentBatch = new PropertyChangedEventArgs( "CurrentBatch" );
    internal static readonly PropertyChangedEventArgs CurrentLocation = new PropertyChangedEventArgs( "CurrentLocation" );
    internal static readonly PropertyChangedEventArgs CurrentRecipe = new PropertyChangedEventArgs( "CurrentRecipe" );
    internal static readonly PropertyChangedEventArgs CurrentRoom = new PropertyChangedEventArgs( "CurrentRoom" );
    internal static readonly PropertyChangedEventArgs CurrentUser = new PropertyChangedEventArgs( "CurrentUser" );
    internal static readonly PropertyChangedEventArgs cycleNumber = new PropertyChangedEventArgs( "cycleNumber" );
    internal static readonly PropertyChangedEventArgs dataBits = new PropertyChangedEventArgs( "dataBits" );
    internal static readonly PropertyChangedEventArgs dataFormat = new PropertyChangedEventArgs( "dataFormat" );
    internal static readonly PropertyChangedEventArgs dataRecord = new PropertyChangedEventArgs( "dataRecord" );
    internal static readonly PropertyChangedEventArgs dataReport = new PropertyChangedEventArgs( "dataReport" );
    internal static readonly PropertyChangedEventArgs dataTableSettings = new PropertyChangedEventArgs( "dataTableSettings" );
    internal static readonly PropertyChangedEventArgs dateFormat = new PropertyChangedEventArgs( "dateFormat" );
    internal static readonly PropertyChangedEventArgs dateTimeParam = new PropertyChangedEventArgs( "dateTimeParam" );
    internal static readonly PropertyChangedEventArgs daylightSavingTime = new PropertyChangedEventArgs( "daylightSavingTime" );
    internal static readonly PropertyChangedEventArgs decimalMark = new PropertyChangedEventArgs( "decimalMark" );
    internal static readonly PropertyChangedEventArgs delayTimer = new PropertyChangedEventArgs( "delayTimer" );
    internal static readonly PropertyChangedEventArgs dhcp = new PropertyChangedEventArgs( "dhcp" );
    internal static readonly PropertyChangedEventArgs digitGrouping = new PropertyChangedEventArgs( "digitGrouping" );
    internal static readonly PropertyChangedEventArgs dimTimer = new PropertyChangedEventArgs( "dimTimer" );
    internal static readonly PropertyChangedEventArgs diskRemaining = new PropertyChangedEventArgs( "diskRemaining" );
    internal static readonly PropertyChangedEventArgs displayParam = new PropertyChangedEventArgs( "displayParam" );
    internal static readonly PropertyChangedEventArgs domain = new PropertyChangedEventArgs( "domain" );
    /// <summary>
    /// DueAt sits between domain and email because the sort ignores case. The capital D has no
    /// effect on where the entry is placed.
    /// </summary>
    internal static readonly PropertyChangedEventArgs DueAt = new PropertyChangedEventArgs( "DueAt" );
    internal static readonly PropertyChangedEventArgs email = new PropertyChangedEventArgs( "email" );
    internal static readonly PropertyChangedEventArgs enable = new PropertyChangedEventArgs( "enable" );
    internal static readonly PropertyChangedEventArgs enableGuest = new PropertyChangedEventArgs( "enableGuest" );
    internal static readonly PropertyChangedEventArgs enableUsers = new PropertyChangedEventArgs( "enableUsers" );
    internal static readonly PropertyChangedEventArgs environmentalSettings = new PropertyChangedEventArgs( "environmentalSettings" );
    internal static readonly PropertyChangedEventArgs ethernet = new PropertyChangedEventArgs( "ethernet" );
    internal static readonly PropertyChangedEventArgs ethernetParam = new PropertyChangedEventArgs( "ethernetParam" );
    internal static readonly PropertyChangedEventArgs execute = new PropertyChangedEventArgs( "execute" );
    internal static readonly PropertyChangedEventArgs fileFormat = new PropertyChangedEventArgs( "fileFormat" );
    internal static readonly PropertyChangedEventArgs firmware = new PropertyChangedEventArgs( "firmware" );
    /// <summary>
    /// first is paired in the list with last further down. Each is a separate instance, and neither
    /// notification implies the other.
    /// </summary>
    internal static readonly PropertyChangedEventArgs first = new PropertyChangedEventArgs( "first" );
    internal static readonly PropertyChangedEventArgs flow = new PropertyChangedEventArgs( "flow" );
    internal static readonly PropertyChangedEventArgs flowError = new PropertyChangedEventArgs( "flowError" );
    /// <summary>
    /// The Flow entries mix a High and Low pair with single values. FlowHigh and FlowLow are
    /// separate names, so changing a range's two ends needs two raises.
    /// </summary>
    internal static readonly PropertyChangedEventArgs FlowHigh = new PropertyChangedEventArgs( "FlowHigh" );
    internal static readonly PropertyChangedEventArgs FlowLow = new PropertyChangedEventArgs( "FlowLow" );
    internal static readonly PropertyChangedEventArgs FlowParam = new PropertyChangedEventArgs( "FlowParam" );
    /// <summary>
    /// flowRate and the FlowRate entry just below it differ only in case. For example, raising
    /// flowRate delivers "flowRate", and an ordinal check for "FlowRate" returns false for it.
    /// </summary>
    internal static readonly PropertyChangedEventArgs flowRate = new PropertyChangedEventArgs( "flowRate" );
    internal static readonly PropertyChangedEventArgs FlowRate = new PropertyChangedEventArgs( "FlowRate" );
    internal static readonly PropertyChangedEventArgs FlowRateUnits = new PropertyChangedEventArgs( "FlowRateUnits" );
    internal static readonly PropertyChangedEventArgs flowStatus = new PropertyChangedEventArgs( "flowStatus" );
    internal static readonly PropertyChangedEventArgs flowTempSensor = new PropertyChangedEventArgs( "flowTempSensor" );
    internal static readonly PropertyChangedEventArgs Gamma = new PropertyChangedEventArgs( "Gamma" );
    internal static readonly PropertyChangedEventArgs GammaThreshold = new PropertyChangedEventArgs( "GammaThreshold" );
    internal static readonly PropertyChangedEventArgs gateway = new PropertyChangedEventArgs( "gateway" );
    internal static readonly PropertyChangedEventArgs graphSettings = new PropertyChangedEventArgs( "graphSettings" );
    internal static readonly PropertyChangedEventArgs histogramSettings = new PropertyChangedEventArgs( "histogramSettings" );
    internal static readonly PropertyChangedEventArgs historySettings = new PropertyChangedEventArgs( "historySettings" );
    /// <summary>
    /// id, Id and ID are three different fields and three different strings. Under ordinal
    /// comparison none of them matches another, so the one raised must match the spelling the
    /// listener checks for.
    /// </summary>
    internal static readonly PropertyChangedEventArgs id = new PropertyChangedEventArgs( "id" );
    internal static readonly PropertyChangedEventArgs Id = new PropertyChangedEventArgs( "Id" );
    internal static readonly PropertyChangedEventArgs ID = new PropertyChangedEventArgs( "ID" );
    internal static readonly PropertyChangedEventArgs importExport = new PropertyChangedEventArgs( "importExport" );
    internal static readonly PropertyChangedEventArgs includePartialInRecipe = new PropertyChangedEventArgs( "includePartialInRecipe" );
    internal static readonly PropertyChangedEventArgs instrument = new PropertyChangedEventArgs( "instrument" );
    internal static readonly PropertyChangedEventArgs instrumentError = new PropertyChangedEventArgs( "instrumentError" );
    internal static readonly PropertyChangedEventArgs instrumentName = new PropertyChangedEventArgs( "instrumentName" );
    internal static readonly PropertyChangedEventArgs InstrumentParam = new PropertyChangedEventArgs( "InstrumentParam" );
    internal static readonly PropertyChangedEventArgs instrumentStatus = new PropertyChangedEventArgs( "instrumentStatus" );
    internal static readonly PropertyChangedEventArgs ip = new PropertyChangedEventArgs( "ip" );
    internal static readonly PropertyChangedEventArgs language = new PropertyChangedEventArgs( "language" );
    internal static readonly PropertyChangedEventArgs laser = new PropertyChangedEventArgs( "laser" );
    /// <summary>
    /// The laser entries repeat one scheme: a lowercase name, a PascalCase name with the same
    /// letters, and for some, further PascalCase names ending in High or Low. For example,
    /// laserCurrent, LaserCurrent, LaserCurrentHigh and LaserCurrentLow are four separate
    /// notifications. A High or Low name is never reported just because its base name was raised.
    /// </summary>
    internal static readonly PropertyChangedEventArgs laserCurrent = new PropertyChangedEventArgs( "laserCurrent" );
    internal static readonly PropertyChangedEventArgs LaserCurrent = new PropertyChangedEventArgs( "LaserCurrent" );
    internal static readonly PropertyChangedEventArgs LaserCurrentHigh = new PropertyChangedEventArgs( "LaserCurrentHigh" );
    internal static readonly PropertyChangedEventArgs LaserCurrentLow = new PropertyChangedEventArgs( "LaserCurrentLow" );
    internal static readonly PropertyChangedEventArgs laserError = new PropertyChangedEventArgs( "laserError" );
    /// <summary>
    /// laserLife and LaserLife differ only in case. LaserLifeHigh has no Low partner in this list,
    /// unlike the current, power and supply groups.
    /// </summary>
    internal static readonly PropertyChangedEventArgs laserLife = new PropertyChangedEventArgs( "laserLife" );
    internal static readonly PropertyChangedEventArgs LaserLife = new PropertyChangedEventArgs( "LaserLife" );
    internal static readonly PropertyChangedEventArgs LaserLifeHigh = new PropertyChangedEventArgs( "LaserLifeHigh" );
    internal static readonly PropertyChangedEventArgs LaserParam = new PropertyChangedEventArgs( "LaserParam" );
    /// <summary>
    /// laserPower and LaserPower continue the case-pair scheme, and LaserPowerHigh and
    /// LaserPowerLow follow it.
    /// </summary>
    internal static readonly PropertyChangedEventArgs laserPower = new PropertyChangedEventArgs( "laserPower" );
    internal static readonly PropertyChangedEventArgs LaserPower = new PropertyChangedEventArgs( "LaserPower" );
    internal static readonly PropertyChangedEventArgs LaserPowerHigh = new PropertyChangedEventArgs( "LaserPowerHigh" );
    internal static readonly PropertyChangedEventArgs LaserPowerLow = new PropertyChangedEventArgs( "LaserPowerLow" );
    internal static readonly PropertyChangedEventArgs LaserReference = new PropertyChangedEventArgs( "LaserReference" );
    internal static readonly PropertyChangedEventArgs laserStatus = new PropertyChangedEventArgs( "laserStatus" );
    /// <summary>
    /// laserSupply and LaserSupply are a case pair. LaserSupplyHigh and LaserSupplyLow below
    /// complete this group the same way as the current and power groups.
    /// </summary>
    internal static readonly PropertyChangedEventArgs laserSupply = new PropertyChangedEventArgs( "laserSupply" );
    internal static readonly PropertyChangedEventArgs LaserSupply = new PropertyChangedEventArgs( "LaserSupply" );
    internal static readonly PropertyChangedEventArgs LaserSupplyHigh = new PropertyChangedEventArgs( "LaserSupplyHigh" );
    internal static readonly PropertyChangedEventArgs LaserSupplyLow = new PropertyChangedEventArgs( "LaserSupplyLow" );
    /// <summary>
    /// last follows laser names in the case-insensitive order because the fourth letter t sorts
    /// after e.
    /// </summary>
    internal static readonly PropertyChangedEventArgs last = new PropertyChangedEventArgs( "last" );
    internal static readonly PropertyChangedEventArgs level = new PropertyChangedEventArgs( "level" );
    internal static readonly PropertyChangedEventArgs linearOrLogarithmic = new PropertyChangedEventArgs( "linearOrLogarithmic" );
    internal static readonly PropertyChangedEventArgs linuxStatus = new PropertyChangedEventArgs( "linuxStatus" );
    internal static readonly PropertyChangedEventArgs locale = new PropertyChangedEventArgs( "locale" );
    internal static readonly PropertyChangedEventArgs location = new PropertyChangedEventArgs( "location" );
    /// <summary>
    /// LocationCount, LocationName, locationNumber, locations and Locations show the
    /// case-insensitive order. Under ordinal ordering, the capitalised names would all sort before
    /// the lowercase ones instead.
    /// </summary>
    internal static readonly PropertyChangedEventArgs LocationCount = new PropertyChangedEventArgs( "LocationCount" );
    internal static readonly PropertyChangedEventArgs LocationName = new PropertyChangedEventArgs( "LocationName" );
    internal static readonly PropertyChangedEventArgs locationNumber = new PropertyChangedEventArgs( "locationNumber" );
    /// <summary>
    /// locations and Locations are a case pair, like recipes and Recipes further down. They are
    /// separate objects whose strings differ only in the first letter.
    /// </summary>
    internal static readonly PropertyChangedEventArgs locations = new PropertyChangedEventArgs( "locations" );
    internal static readonly PropertyChangedEventArgs Locations = new PropertyChangedEventArgs( "Locations" );
    internal static readonly PropertyChangedEventArgs loginDuration = new PropertyChangedEventArgs( "loginDuration" );
    internal static readonly PropertyChangedEventArgs loginFail = new PropertyChangedEventArgs( "loginFail" );
    internal static readonly PropertyChangedEventArgs loginMessage = new PropertyChangedEventArgs( "loginMessage" );
    internal static readonly PropertyChangedEventArgs macAddress = new PropertyChangedEventArgs( "macAddress" );
    internal static readonly PropertyChangedEventArgs main = new PropertyChangedEventArgs( "main" );
    internal static readonly PropertyChangedEventArgs mainView = new PropertyChangedEventArgs( "mainView" );
    internal static readonly PropertyChangedEventArgs mem = new PropertyChangedEventArgs( "mem" );
    internal static readonly PropertyChangedEventArgs modbusTCPEnable = new PropertyChangedEventArgs( "modbusTCPEnable" );
    internal static readonly PropertyChangedEventArgs mode = new PropertyChangedEventArgs( "mode" );
    internal static readonly PropertyChangedEventArgs Model = new PropertyChangedEventArgs( "Model" );
    internal static readonly PropertyChangedEventArgs modify = new PropertyChangedEventArgs( "modify" );
    internal static readonly PropertyChangedEventArgs msdOptions = new PropertyChangedEventArgs( "msdOptions" );
    internal static readonly PropertyChangedEventArgs name = new PropertyChangedEventArgs( "name" );
    /// <summary>
    /// name and Name are a case pair. Each instance carries its own spelling, so a listener
    /// matching "Name" ignores the lowercase one when it compares with ordinal equality.
    /// </summary>
    internal static readonly PropertyChangedEventArgs Name = new PropertyChangedEventArgs( "Name" );
    /// <summary>
    /// NewestRecordTimestamp and OldestRecordTimestamp are separate names. Updating both ends of a
    /// range needs two raises, one with each field.
    /// </summary>
    internal static readonly PropertyChangedEventArgs NewestRecordTimestamp = new PropertyChangedEventArgs( "NewestRecordTimestamp" );
    internal static readonly PropertyChangedEventArgs nexusEnable = new PropertyChangedEventArgs( "nexusEnable" );
    internal static readonly PropertyChangedEventArgs noFlow = new PropertyChangedEventArgs( "noFlow" );
    internal static readonly PropertyChangedEventArgs normalizeUnits = new PropertyChangedEventArgs( "normalizeUnits" );
    internal static readonly PropertyChangedEventArgs normUnits = new PropertyChangedEventArgs( "normUnits" );
    internal static readonly PropertyChangedEventArgs OldestRecordTimestamp = new PropertyChangedEventArgs( "OldestRecordTimestamp" );
    internal static readonly PropertyChangedEventArgs outputOnAlarm = new PropertyChangedEventArgs( "outputOnAlarm" );
    internal static readonly PropertyChangedEventArgs outputOnSample = new PropertyChangedEventArgs( "outputOnSample" );
    internal static readonly PropertyChangedEventArgs parity = new PropertyChangedEventArgs( "parity" );
    internal static readonly PropertyChangedEventArgs particleParam = new PropertyChangedEventArgs( "particleParam" );
    internal static readonly PropertyChangedEventArgs password = new PropertyChangedEventArgs( "password" );
    internal static readonly PropertyChangedEventArgs path = new PropertyChangedEventArgs( "path" );
    internal static readonly PropertyChangedEventArgs permissions = new PropertyChangedEventArgs( "permissions" );
    /// <summary>
    /// The photoamp entries follow the same scheme as the laser group: lowercase and PascalCase
    /// forms of Background and Supply, each with High and Low, plus lowercase-only names such as
    /// photoampError and photoampStatus.
    /// </summary>
    internal static readonly PropertyChangedEventArgs photoampBackground = new PropertyChangedEventArgs( "photoampBackground" );
    internal static readonly PropertyChangedEventArgs PhotoampBackground = new PropertyChangedEventArgs( "PhotoampBackground" );
    internal static readonly PropertyChangedEventArgs PhotoampBackgroundHigh = new PropertyChangedEventArgs( "PhotoampBackgroundHigh" );
    internal static readonly PropertyChangedEventArgs PhotoampBackgroundLow = new PropertyChangedEventArgs( "PhotoampBackgroundLow" );
    internal static readonly PropertyChangedEventArgs photoampError = new PropertyChangedEventArgs( "photoampError" );
    internal static readonly PropertyChangedEventArgs photoampHealth = new PropertyChangedEventArgs( "photoampHealth" );
    /// <summary>
    /// PhotoampHealthThreshold pairs with the lowercase photoampHealth above rather than with a
    /// PascalCase PhotoampHealth, which does not appear in this list.
    /// </summary>
    internal static readonly PropertyChangedEventArgs PhotoampHealthThreshold = new PropertyChangedEventArgs( "PhotoampHealthThreshold" );
    internal static readonly PropertyChangedEventArgs PhotoampParam = new PropertyChangedEventArgs( "PhotoampParam" );
    internal static readonly PropertyChangedEventArgs photoampStatus = new PropertyChangedEventArgs( "photoampStatus" );
    internal static readonly PropertyChangedEventArgs photoampSupply = new PropertyChangedEventArgs( "photoampSupply" );
    internal static readonly PropertyChangedEventArgs PhotoampSupply = new PropertyChangedEventArgs( "PhotoampSupply" );
    internal static readonly PropertyChangedEventArgs PhotoampSupplyHigh = new PropertyChangedEventArgs( "PhotoampSupplyHigh" );
    internal static readonly PropertyChangedEventArgs PhotoampSupplyLow = new PropertyChangedEventArgs( "PhotoampSupplyLow" );
    internal static readonly PropertyChangedEventArgs port = new PropertyChangedEventArgs( "port" );
    internal static readonly PropertyChangedEventArgs power = new PropertyChangedEventArgs( "power" );
    internal static readonly PropertyChangedEventArgs powerStatus = new PropertyChangedEventArgs( "powerStatus" );
    /// <summary>
    /// Each print entry is its own notification. Changing several print options at once needs one
    /// raise per field, unless the listener also reacts to the printOptions name.
    /// </summary>
    internal static readonly PropertyChangedEventArgs print95UCL = new PropertyChangedEventArgs( "print95UCL" );
    internal static readonly PropertyChangedEventArgs printAddress = new PropertyChangedEventArgs( "printAddress" );
    internal static readonly PropertyChangedEventArgs printBatch = new PropertyChangedEventArgs( "printBatch" );
    internal static readonly PropertyChangedEventArgs printCalDate = new PropertyChangedEventArgs( "printCalDate" );
    internal static readonly PropertyChangedEventArgs printCompany = new PropertyChangedEventArgs( "printCompany" );
    internal static readonly PropertyChangedEventArgs printMax = new PropertyChangedEventArgs( "printMax" );
    internal static readonly PropertyChangedEventArgs printMean = new PropertyChangedEventArgs( "printMean" );
    internal static readonly PropertyChangedEventArgs printMin = new PropertyChangedEventArgs( "printMin" );
    internal static readonly PropertyChangedEventArgs printModel = new PropertyChangedEventArgs( "printModel" );
    internal static readonly PropertyChangedEventArgs printOptions = new PropertyChangedEventArgs( "printOptions" );
    internal static readonly PropertyChangedEventArgs printSeparator = new PropertyChangedEventArgs( "printSeparator" );
    internal static readonly PropertyChangedEventArgs printSerial = new PropertyChangedEventArgs( "printSerial" );
    internal static readonly PropertyChangedEventArgs printStdDev = new PropertyChangedEventArgs( "printStdDev" );
    internal static readonly PropertyChangedEventArgs printStdErr = new PropertyChangedEventArgs( "printStdErr" );
    internal static readonly PropertyChangedEventArgs printTextSize = new PropertyChangedEventArgs( "printTextSize" );
    internal static readonly PropertyChangedEventArgs printUsername = new PropertyChangedEventArgs( "printUsername" );
    internal static readonly PropertyChangedEventArgs protocolParam = new PropertyChangedEventArgs( "protocolParam" );
    /// <summary>
    /// PumpLife and PumpLifeThreshold, like PhotoampHealthThreshold and GammaThreshold, report a
    /// value and its threshold separately.
    /// </summary>
    internal static readonly PropertyChangedEventArgs PumpLife = new PropertyChangedEventArgs( "PumpLife" );
    internal static readonly PropertyChangedEventArgs PumpLifeThreshold = new PropertyChangedEventArgs( "PumpLifeThreshold" );
    internal static readonly PropertyChangedEventArgs pumpStartup = new PropertyChangedEventArgs( "pumpStartup" );
    /// <summary>
    /// The three Pwd entries differ only after the prefix. Sorting ignores case, so they come after
    /// pumpStartup: the third letter d follows m.
    /// </summary>
    internal static readonly PropertyChangedEventArgs PwdChannel = new PropertyChangedEventArgs( "PwdChannel" );
    internal static readonly PropertyChangedEventArgs PwdEnable = new PropertyChangedEventArgs( "PwdEnable" );
    internal static readonly PropertyChangedEventArgs PwdValue = new PropertyChangedEventArgs( "PwdValue" );
    /// <summary>
    /// rawNorm and rawOrNorm sort in this order because comparing "rawn" with "rawo" puts n first.
    /// </summary>
    internal static readonly PropertyChangedEventArgs rawNorm = new PropertyChangedEventArgs( "rawNorm" );
    internal static readonly PropertyChangedEventArgs rawOrNorm = new PropertyChangedEventArgs( "rawOrNorm" );
    internal static readonly PropertyChangedEventArgs read = new PropertyChangedEventArgs( "read" );
    internal static readonly PropertyChangedEventArgs realTimeData = new PropertyChangedEventArgs( "realTimeData" );
    internal static readonly PropertyChangedEventArgs recipe = new PropertyChangedEventArgs( "recipe" );
    internal static readonly PropertyChangedEventArgs recipeNumber = new PropertyChangedEventArgs( "recipeNumber" );
    /// <summary>
    /// recipes and Recipes are a case pair. recipeType, RecordCount and recordPartial follow in
    /// case-insensitive order.
    /// </summary>
    internal static readonly PropertyChangedEventArgs recipes = new PropertyChangedEventArgs( "recipes" );
    internal static readonly PropertyChangedEventArgs Recipes = new PropertyChangedEventArgs( "Recipes" );
    internal static readonly PropertyChangedEventArgs recipeType = new PropertyChangedEventArgs( "recipeType" );
    internal static readonly PropertyChangedEventArgs RecordCount = new PropertyChangedEventArgs( "RecordCount" );
    internal static readonly PropertyChangedEventArgs recordPartial = new PropertyChangedEventArgs( "recordPartial" );
    internal static readonly PropertyChangedEventArgs recordStatus = new PropertyChangedEventArgs( "recordStatus" );
    internal static readonly PropertyChangedEventArgs remove = new PropertyChangedEventArgs( "remove" );
    /// <summary>
    /// room, RoomName, roomNumber, RoomNumber, roomParam, roomStatus and roomType are seven
    /// separate names. roomNumber and RoomNumber differ only in case.
    /// </summary>
    internal static readonly PropertyChangedEventArgs room = new PropertyChangedEventArgs( "room" );
    internal static readonly PropertyChangedEventArgs RoomName = new PropertyChangedEventArgs( "RoomName" );
    internal static readonly PropertyChangedEventArgs roomNumber = new PropertyChangedEventArgs( "roomNumber" );
    internal static readonly PropertyChangedEventArgs RoomNumber = new PropertyChangedEventArgs( "RoomNumber" );
    internal static readonly PropertyChangedEventArgs roomParam = new PropertyChangedEventArgs( "roomParam" );
    internal static readonly PropertyChangedEventArgs roomStatus = new PropertyChangedEventArgs( "roomStatus" );
    internal static readonly PropertyChangedEventArgs roomType = new PropertyChangedEventArgs( "roomType" );
    internal static readonly PropertyChangedEventArgs runningState = new PropertyChangedEventArgs( "runningState" );
    internal static readonly PropertyChangedEventArgs salt = new PropertyChangedEventArgs( "salt" );
    internal static readonly PropertyChangedEventArgs sampleCycles = new PropertyChangedEventArgs( "sampleCycles" );
    internal static readonly PropertyChangedEventArgs sampleDelay = new PropertyChangedEventArgs( "sampleDelay" );
    internal static readonly PropertyChangedEventArgs sampleHold = new PropertyChangedEventArgs( "sampleHold" );
    internal static readonly PropertyChangedEventArgs sampleMode = new PropertyChangedEventArgs( "sampleMode" );
    internal static readonly PropertyChangedEventArgs sampleParam = new PropertyChangedEventArgs( "sampleParam" );
    internal static readonly PropertyChangedEventArgs sampleTime = new PropertyChangedEventArgs( "sampleTime" );
    internal static readonly PropertyChangedEventArgs sampleVolumeUnits = new PropertyChangedEventArgs( "sampleVolumeUnits" );
    internal static readonly PropertyChangedEventArgs samplingParam = new PropertyChangedEventArgs( "samplingParam" );
    internal static readonly PropertyChangedEventArgs samplingTimeout = new PropertyChangedEventArgs( "samplingTimeout" );
    internal static readonly PropertyChangedEventArgs screen = new PropertyChangedEventArgs( "screen" );
    internal static readonly PropertyChangedEventArgs secure = new PropertyChangedEventArgs( "secure" );
    internal static readonly PropertyChangedEventArgs securityType = new PropertyChangedEventArgs( "securityType" );
    /// <summary>
    /// SensorNumber, serial, SerialNumber and serialParam are four separate strings. Raising serial
    /// does not report SerialNumber, since notifications are matched by whole name, not by prefix.
    /// </summary>
    internal static readonly PropertyChangedEventArgs SensorNumber = new PropertyChangedEventArgs( "SensorNumber" );
    internal static readonly PropertyChangedEventArgs serial = new PropertyChangedEventArgs( "serial" );
    internal static readonly PropertyChangedEventArgs SerialNumber = new PropertyChangedEventArgs( "SerialNumber" );
    internal static readonly PropertyChangedEventArgs serialParam = new PropertyChangedEventArgs( "serialParam" );
    internal static readonly PropertyChangedEventArgs service = new PropertyChangedEventArgs( "service" );
    internal static readonly PropertyChangedEventArgs serviceError = new PropertyChangedEventArgs( "serviceError" );
    internal static readonly PropertyChangedEventArgs serviceStatus = new PropertyChangedEventArgs( "serviceStatus" );
    internal static readonly PropertyChangedEventArgs setting = new PropertyChangedEventArgs( "setting" );
    internal static readonly PropertyChangedEventArgs settingView = new PropertyChangedEventArgs( "settingView" );
    internal static readonly PropertyChangedEventArgs sib = new PropertyChangedEventArgs( "sib" );
    internal static readonly PropertyChangedEventArgs signalStrength = new PropertyChangedEventArgs( "signalStrength" );
    internal static readonly PropertyChangedEventArgs ssid = new PropertyChangedEventArgs( "ssid" );
    internal static readonly PropertyChangedEventArgs status = new PropertyChangedEventArgs( "status" );
    internal static readonly PropertyChangedEventArgs stopBits = new PropertyChangedEventArgs( "stopBits" );
    internal static readonly PropertyChangedEventArgs stopDisable = new PropertyChangedEventArgs( "stopDisable" );
    internal static readonly PropertyChangedEventArgs subnet = new PropertyChangedEventArgs( "subnet" );
    internal static readonly PropertyChangedEventArgs theme = new PropertyChangedEventArgs( "theme" );
    internal static readonly PropertyChangedEventArgs thirdPartyConfig = new PropertyChangedEventArgs( "thirdPartyConfig" );
    /// <summary>
    /// tier1, tier2 and tier3 sort by their final digit. A tier10 would sort between tier1 and
    /// tier2 under this character-by-character ordering.
    /// </summary>
    internal static readonly PropertyChangedEventArgs tier1 = new PropertyChangedEventArgs( "tier1" );
    internal static readonly PropertyChangedEventArgs tier2 = new PropertyChangedEventArgs( "tier2" );
    internal static readonly PropertyChangedEventArgs tier3 = new PropertyChangedEventArgs( "tier3" );
    internal static readonly PropertyChangedEventArgs time = new PropertyChangedEventArgs( "time" );
    internal static readonly PropertyChangedEventArgs timeFormat = new PropertyChangedEventArgs( "timeFormat" );
    internal static readonly PropertyChangedEventArgs timeoutParam = new PropertyChangedEventArgs( "timeoutParam" );
    internal static readonly PropertyChangedEventArgs timer = new PropertyChangedEventArgs( "timer" );
    internal static readonly PropertyChangedEventArgs timestamp = new PropertyChangedEventArgs( "timestamp" );
    internal static readonly PropertyChangedEventArgs timeZone = new PropertyChangedEventArgs( "timeZone" );
    /// <summary>
    /// type and Type are a case pair. Inside this class the field Type needs no qualification,
    /// because only System.ComponentModel is imported.
    /// </summary>
    internal static readonly PropertyChangedEventArgs type = new PropertyChangedEventArgs( "type" );
    internal static readonly PropertyChangedEventArgs Type = new PropertyChangedEventArgs( "Type" );
    internal static readonly PropertyChangedEventArgs url = new PropertyChangedEventArgs( "url" );
    internal static readonly PropertyChangedEventArgs usb = new PropertyChangedEventArgs( "usb" );
    internal static readonly PropertyChangedEventArgs usbParam = new PropertyChangedEventArgs( "usbParam" );
    internal static readonly PropertyChangedEventArgs user = new PropertyChangedEventArgs( "user" );
    /// <summary>
    /// username and Username are a case pair. userNumber sorts after them because, ignoring case, n
    /// comes before s.
    /// </summary>
    internal static readonly PropertyChangedEventArgs username = new PropertyChangedEventArgs( "username" );
    internal static readonly PropertyChangedEventArgs Username = new PropertyChangedEventArgs( "Username" );
    internal static readonly PropertyChangedEventArgs userNumber = new PropertyChangedEventArgs( "userNumber" );
    /// <summary>
    /// validAnalogs and validChannels are separate names, like analogEnables and channelEnables
    /// above.
    /// </summary>
    internal static readonly PropertyChangedEventArgs validAnalogs = new PropertyChangedEventArgs( "validAnalogs" );
    internal static readonly PropertyChangedEventArgs validChannels = new PropertyChangedEventArgs( "validChannels" );
    internal static readonly PropertyChangedEventArgs viewParam = new PropertyChangedEventArgs( "viewParam" );
    internal static readonly PropertyChangedEventArgs volume = new PropertyChangedEventArgs( "volume" );
    /// <summary>
    /// The warning High/Low Enable and Threshold names mirror the alarm names near the top. Each of
    /// the four is raised on its own, and warning alone does not imply any of them.
    /// </summary>
    internal static readonly PropertyChangedEventArgs warning = new PropertyChangedEventArgs( "warning" );
    internal static readonly PropertyChangedEventArgs warningHighEnable = new PropertyChangedEventArgs( "warningHighEnable" );
    internal static readonly PropertyChangedEventArgs warningHighThreshold = new PropertyChangedEventArgs( "warningHighThreshold" );
    internal static readonly PropertyChangedEventArgs warningLowEnable = new PropertyChangedEventArgs( "warningLowEnable" );
    internal static readonly PropertyChangedEventArgs warningLowThreshold = new PropertyChangedEventArgs( "warningLowThreshold" );
    internal static readonly PropertyChangedEventArgs wifi = new PropertyChangedEventArgs( "wifi" );
    internal static readonly PropertyChangedEventArgs wifiParam = new PropertyChangedEventArgs( "wifiParam" );
    internal static readonly PropertyChangedEventArgs write = new PropertyChangedEventArgs( "write" );
    /// <summary>
    /// zeroCountParam is the last entry in sort order. New names go where they fall alphabetically
    /// rather than at the end, and the field's identifier must be spelled exactly like its string.
    /// </summary>
    internal static readonly PropertyChangedEventArgs zeroCountParam = new PropertyChangedEventArgs( "zeroCountParam" );
}
