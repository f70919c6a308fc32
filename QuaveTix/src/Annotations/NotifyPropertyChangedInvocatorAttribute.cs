namespace QuaveTix.Annotations
{
    using System;

    /// <summary>
    /// Indicates that the method is contained in a type that implements
    /// System.ComponentModel.INotifyPropertyChanged interface and this method
    /// is used to notify that some property value changed
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        public NotifyPropertyChangedInvocatorAttribute() { }

        public NotifyPropertyChangedInvocatorAttribute(string parameterName)
        {
            ParameterName = parameterName;
        }

        public string ParameterName { get; private set; }
    }
}
