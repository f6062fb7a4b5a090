/*
 * Undoes a scale on its content. Once loaded, it reads a matrix from its rendering target and sets
 * the inverse scale as its own transform.
 */
using System.Windows;
using System.Windows.Controls;
using Client.UIX;

namespace GarsaVik.Client.UIX
{
    public class DpiDecorator : Decorator
    {
        public DpiDecorator()
        {
            BuilderTypeTreeNodeEditor.ClearSymbol((Decorator)this, DpiDecoratorLoaded);
        }

        private void DpiDecoratorLoaded(object sender, RoutedEventArgs e)
        {
            var source = ResourceAttributeTreeNodeEditor.FreeDatabase((Decorator)this);
            // When either lookup yields null, the method stops and the transform is left
            // unchanged.
            if (source == null)
            {
                return;
            }

            var target = PathContextTreeNodeEditor.FreeDatabase(source);
            if (target == null)
            {
                return;
            }

            var m = MemoryLoaderTreeNodeEditor.FreeDatabase(target);
            // Each axis gets the reciprocal of a factor read from the matrix; for example, a
            // factor of 1.25 gives 0.8.
            var transfrom = TemplateProviderTreeNodeEditor.FreeDatabase(1.0 / StreamResolverTreeNodeEditor.FreeDatabase(ref m), 1.0 / DirectoryTreeNodeEditor.FreeDatabase(ref m));
            if (StubLoaderTreeNodeEditor.FreeDatabase(transfrom))
            {
                NodeScopeTreeNodeEditor.FreeDatabase(transfrom);
            }

            CommandCollectionTreeNodeEditor.ClearSymbol(this, transfrom);
        }
    }
}
