using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SpotLibApp.Common
{
    /// <summary>
    /// A class which implements INotifyPropertyChanged interface,
    /// the base class for other view model classes
    /// </summary>
    public class BindableBase : INotifyPropertyChanged
    {
        /// <summary>
        /// The empty delegate keeps PropertyChanged non-null, so it can be raised without a null
        /// check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// A hepler method that updates the correspoiding property and property changed event if properties value has changed
        /// </summary>
        /// <typeparam name="T">generic type</typeparam>
        /// <param name="member">specific member</param>
        /// <param name="val">new value</param>
        /// <param name="propertyName">specific property name</param>
        protected virtual void SetProperty<T>(ref T member, T val, [CallerMemberName] string propertyName = null)
        {
            // Setting an equal value raises no notification. object.Equals compares value types
            // and strings by value and treats two nulls as equal.
            if (object.Equals(member, val)) return;

            member = val;
            // propertyName is the calling property's name, filled in through CallerMemberName
            // unless the caller passes one.
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// A hepler method that updates the correspoiding property and property changed event if properties value has changed
        /// </summary>
        /// <param name="propertyName">specific property name</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }//end method OnPropertyChanged
    }//end class BindableBase
}
