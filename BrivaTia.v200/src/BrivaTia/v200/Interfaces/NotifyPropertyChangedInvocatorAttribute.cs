using System;

namespace BrivaTia.v200.Interfaces
{
    /// <summary>
    /// Marks the method that raises PropertyChanged for a class (a hint for code analysis only).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
