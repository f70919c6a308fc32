namespace QuaveTix.ValueConverters
{
    /// <summary>
    /// The decimal digits an environmental alert limit keeps in its units: one for temperatures
    /// (°C, °F) and relative humidity (%), as the data tables show them; two for any other unit.
    /// </summary>
    public static class AlertUnitToDecimalDigitsConverter
    {
        public static int GetDecimalDigits(string alertUnits)
        {
            switch (alertUnits)
            {
                case "°C":
                case "°F":
                case "%":
                    return 1;
                default:
                    return 2;
            }
        }
    }
}
