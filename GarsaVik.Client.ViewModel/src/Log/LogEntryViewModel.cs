/*
 * Exposes a log entry's group, time, code and message read-only, reading each from the wrapped
 * model on every access.
 */
using Model.Client;
using GarsaVik.Model.Client.Log;
using System;

namespace GarsaVik.Client.ViewModel.Log
{
    public sealed class LogEntryViewModel : ViewModelBase<LogEntryModel>
    {
        public LogEntryViewModel(LogEntryModel model) : base(model)
        {
        }

        public LogGroup Group { get { return this.Model.Group; } }
        public DateTime Time { get { return this.Model.Time; } }
        /// <summary>
        /// The model's code is cast to Int32 here.
        /// </summary>
        public Int32 Code { get { return (Int32)this.Model.Code; } }
        public String Message { get { return this.Model.Message; } }
    }
}
