/*
 * Base for bindable models: OnPropertyChanged raises PropertyChanged, and when called from a
 * setter without arguments it uses that property's name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace CommonRegister.Models
{
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
