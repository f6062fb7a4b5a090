/*
 * Markup extension that binds a property of a VirtualDataContextProvider to a path under that
 * object's own DataContext. ProvideValue checks the target type and passes the target and property
 * to CreateBindingExpression, which builds a Binding with the object as Source and the path
 * prefixed with DataContext.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace GarsaVik.Client.GFX.Data
{
	public class VirtualBinding : MarkupExtension
	{
		public string Path
		{
			get { return _path; }
			set { _path = value; }
		}

		public BindingMode Mode
		{
			get { return _mode; }
			set { _mode = value; }
		}

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			var provideValueTarget = (IProvideValueTarget) serviceProvider;

			var dataContextProvider = provideValueTarget.TargetObject as VirtualDataContextProvider;

			if (dataContextProvider==null)
				throw new TypeAccessException(GetType().FullName+" allows to use only with "+typeof(VirtualDataContextProvider).FullName);

			// The target property must be a DependencyProperty, or the cast throws.
			DependencyProperty dp = (DependencyProperty) provideValueTarget.TargetProperty;
			return CreateBindingExpression(dataContextProvider, dp);
		}

		private object CreateBindingExpression(DependencyObject obj, DependencyProperty prop)
		{
			var metadata = prop.GetMetadata(obj) as FrameworkPropertyMetadata;

			// Read-only properties, and properties whose framework metadata disallows data
			// binding, throw an ArgumentException.
			if ((metadata != null && !metadata.IsDataBindingAllowed) || prop.ReadOnly)
				throw new ArgumentException("Property not bindable", "prop");

			var b = new Binding("DataContext." + Path) {Mode = Mode, Source = obj};


			// The expression is made by BindingExpression's non-public static
			// CreateBindingExpression, found by reflection, and is returned as the extension's
			// value.
			var method = typeof (BindingExpression).GetMethod("CreateBindingExpression",
			                                                  BindingFlags.NonPublic| BindingFlags.Static );
			 return method.Invoke(null, new object[] { obj, prop, b, null });
		}
		private BindingMode _mode=BindingMode.OneWay;
		private string _path = ".";
	}
}
