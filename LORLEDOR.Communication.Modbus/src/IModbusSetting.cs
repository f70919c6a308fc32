/*
 * Extends ISetting with the registers a setting spans, its register type, named integer divisors
 * and optional bounds.
 */
namespace LORLEDOR.Communication.Modbus
{
    using LORLEDOR.Core;
    using System.Collections.Generic;

    public interface IModbusSetting : ISetting
    {
        IDictionary<string, int> Divisors { get; }

        int? MaxValue { get; set; }
        int? MinValue { get; set; }

        string RegisterType { get; set; }

        IList<IRegister> Registers { get; set; }
    }
}
