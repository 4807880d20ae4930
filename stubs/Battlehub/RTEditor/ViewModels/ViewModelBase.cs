// Stand-in for Battlehub.RTEditor.ViewModels.ViewModelBase (runtime-editor asset): a bindable script that reports its property changes.
using System.ComponentModel;
using UnityEngine;

namespace Battlehub.RTEditor.ViewModels
{
    public class ViewModelBase : MonoBehaviour, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
