using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools
{
    public static class ExLogicalTreeHelper
    {

        /// <summary>
        /// Поиск родителя объекта в логическом дереве объектов
        /// </summary>
        /// <typeparam name="T">Тип родителя</typeparam>
        /// <param name="depObj">Адрес объекта 'ребенка'</param>
        /// <returns>Родитель</returns>
        public static T FindLogicalParent<T>(this DependencyObject depObj) where T : DependencyObject
        {
            // The starting object is checked first, so it is returned if it already is a T. The
            // result is null when depObj is null or no ancestor up to the root matches.
            var currentObject = depObj;
            T returnObject = null;
            while (currentObject != null)
            {
                returnObject = (currentObject) as T;
                if (returnObject != null)
                    break;
                currentObject = LogicalTreeHelper.GetParent(currentObject);
            }
            return returnObject;
        }
    }
}
