namespace Model.Client
{
    public partial class AspectContextFunctionType : StoreLayoutFunctionType<StubServiceFunctionType>
    {
    }
}
