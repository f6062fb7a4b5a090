namespace Model.Client
{
    public partial class ClientPosition : StoreLayoutFunctionType<PositionOrder>
    {
    }
}
