using System;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters
{
	using GarsaVik.Client.LayoutControls.Controls.ExtendedTreeView;
	using System.Windows;
	using System.Collections.ObjectModel;
	using Model;
	using Model.Programming;
	using Model.Client.DataAccess;
	using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
	using GarsaVik.Client.ViewModel.ResourcesLocalization;
	using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;

    /// <summary>
    /// A tree node of parameters whose children are nested groups or cloneable parameters.
    /// </summary>
    public sealed class ParametersGroupVm
	{
		/// <summary>
		/// Копия группы параметров
		/// </summary>
		/// <param name="group">Группа параметров группы</param>
		public ParametersGroupVm(ParametersGroupVm group)
		{
			ParentId = group.ParentId;
			Title = group.Title;
		    Id = group.Id;
			Children = new ParametersVmGroups();
			// Children are deep-copied recursively. Children that are neither groups nor
			// ICloneable are left out of the copy.
			DeepCopy(group);
            Level = group.Level;
            OptimizationGroupName = group.OptimizationGroupName;
            // A new BoolParameter is built over the same model object, so the copy gets its own
            // view model but shares the underlying model.
            OptionalHeader = (group.OptionalHeader == null) ? null : new BoolParameter(group.OptionalHeader.Model );
            DisplayDividerLine = group.DisplayDividerLine;
        }

        public ParametersGroupVm(string id, string parentId, string title, int level)
        {
            ParentId = parentId;
            Title = title;
            Id = id;
            Children = new ParametersVmGroups();
            Level = level;
        }

        public string ParentId { get; private set; }

		public string Title { get; private set; }

        public string OptimizationGroupName { get; set; }

		public string Id { get; private set; }

        public int Level { get; private set; }

		public ParametersVmGroups Children { get; private set; }

        public BoolParameter OptionalHeader { get; set; }

        public Visibility DisplayDividerLine { get; set; }

		private void DeepCopy(ParametersGroupVm group)
		{
			foreach (var child in group.Children)
			{
				var groupChild = child as ParametersGroupVm;
				if (groupChild != null)
					Children.Add(new ParametersGroupVm(groupChild));
				else
				{
					var copy = child as ICloneable;
					if (copy != null)
						Children.Add(copy.Clone());
				}
			}
		}
	}

	public sealed class ParametersVmGroups : ObservableCollection<object>
	{
        public ParametersVmGroups() { }
		/// <summary>
		/// Копия
		/// </summary>
		public ParametersVmGroups(ParametersVmGroups other)
		{
			DeepCopy(other);
		}

        /// <summary>
        /// Копирует группы параметров, НЕ клонируя элементы
        /// </summary>
        /// <param name="parameterVm">Параметр</param>
        public void CopyParameters(ParametersVmGroups parameterVm)
        {
            // Shallow copy: the same item instances become shared with the source, unlike the copy
            // constructor.
            Clear();
            foreach (object item in parameterVm)
            {
                Add(item);
            }
        }

		private void DeepCopy(ParametersVmGroups group)
		{
			foreach (var child in group.Items)
			{
				var groupChild = child as ParametersGroupVm;
				if (groupChild != null)
					Items.Add(new ParametersGroupVm(groupChild));
				else
				{
					var copy = child as ICloneable;
					if (copy != null)
						Items.Add(copy.Clone());
				}
			}
		}
    }
}
