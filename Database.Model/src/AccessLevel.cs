namespace Database.Model
{
  /// <summary>
  /// Values of User.Level, as listed on that property: 0=OPERATOR, 1=SAMPLER_MANAGER,
  /// 2=ADMINISTRATOR, 3=SYSTEM_ADMINISTRATOR. The numbers are stored, so they must not change.
  /// </summary>
  public enum AccessLevel
  {
    Operator = 0,
    SamplerManager = 1,
    Administrator = 2,
    SystemAdministrator = 3
  }
}
