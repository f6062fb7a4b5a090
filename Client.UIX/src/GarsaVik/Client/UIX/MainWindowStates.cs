/*
 * Records a window's width, height, left and top position and its state; each field is a
 * DataMember, so a data contract serializer includes it.
 */
using System.Runtime.Serialization;
using GarsaVik.Client.UIX.States;

namespace GarsaVik.Client.UIX
{
    [DataContract]
internal sealed class MainWindowStates
{
    [DataMember]
    public double Width;

    [DataMember]
    public double Height;

    [DataMember]
    public double Left;

    [DataMember]
    public double Top;

    //Сохраняем ссылку на состояние окна
    [DataMember]
    public WindowStates.States State;
}
}
