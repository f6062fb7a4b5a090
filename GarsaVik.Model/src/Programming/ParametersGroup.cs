using GarsaVik.Model.Client.DataAccess;

namespace GarsaVik.Model.Programming
{
    /// <summary>
    /// A group of program parameters shown together; groups nest through ParentId.
    /// </summary>
    public sealed class ParametersGroup : Marshallable
    {
        public ParametersGroup(string id, string parentId, string title, int order, string nameOfOptionalParameter,
            string optimizationGroupName, bool atLeastOneIsChecked)
        {
            Id = id;
            ParentId = parentId;
            Title = title;
            Order = order;
            NameOfOptionalParameter = nameOfOptionalParameter;
            OptimizationGroupName = optimizationGroupName;
            AtLeastOneIsChecked = atLeastOneIsChecked;
        }

        public string Id { get; private set; }
        public string ParentId { get; private set; }
        public string Title { get; private set; }
        public int Order { get; private set; }
        public string NameOfOptionalParameter { get; private set; }
        public string OptimizationGroupName { get; private set; }
        public bool AtLeastOneIsChecked { get; private set; }

        public ParametersGroupState GetState()
        {
            return new ParametersGroupState
            {
                Id = Id,
                ParentId = ParentId,
                Title = Title,
                Order = Order,
                NameOfOptionalParameter = NameOfOptionalParameter,
                OptimizationGroupName = OptimizationGroupName,
                AtLeastOneIsChecked = AtLeastOneIsChecked
            };
        }
    }
}
