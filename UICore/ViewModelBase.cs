using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace UICore
{
    /// <summary>
    /// Base of the bindable models: a setter stores the new value and raises PropertyChanged with
    /// the property's name; assigning an equal value raises nothing.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name defaults to the calling property.
        /// </summary>
        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            Set(propertyName, ref field, value);
        }

        protected void Set<T>(string propertyName, ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
