/*
 * Sets the base contract for a parameter: a name and title, initialization from an untyped value,
 * reset to defaults, and disposal.
 */
using System;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters
{
    public interface IBaseParameter : IDisposable
    {
        string Name { get; }
        string Title { get; }

        void InitValue(object value);
        
        void ToDefaultSettings();
    }
}
