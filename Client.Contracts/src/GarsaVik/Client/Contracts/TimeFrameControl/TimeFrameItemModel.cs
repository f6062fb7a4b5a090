/*
 * Serializable time-frame entry holding a name and a checked state. The name's setter is private,
 * so outside the class only the constructor or deserialization sets it, while IsChecked stays
 * writable.
 */
using System.Runtime.Serialization;

namespace GarsaVik.Client.Contracts.TimeFrameControl
{
    [DataContract]
    public sealed class TimeFrameItemModel
    {
        private string _name;

        private bool _isChecked;

        public TimeFrameItemModel(string name, bool isChecked)
        {
            Name = name;
            IsChecked = isChecked;
        }


        [DataMember]
        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        [DataMember]
        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; }
        }
    }
}
