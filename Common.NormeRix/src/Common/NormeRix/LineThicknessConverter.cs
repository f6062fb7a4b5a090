/*
 * Converts between line thickness values and LineSample objects. An int becomes a fresh LineSample
 * carrying that LThickness, and a LineThickness selects one of six entries from a helper-supplied
 * array. ConvertBack either returns a plain number or matches the sample against the same array to
 * recover the enum, depending on a check of targetType.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using GarsaVik.Common.NormeRix.Model;

namespace Common.NormeRix
{
    public sealed class LineThicknessConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A boxed LineThickness is not an int, so enum values fall through to the code below.
            // For example, 3 yields a new LineSample whose LThickness is 3, not an array entry.
            if (value is int)
            {
                var thicknessLine = new LineSample();
                thicknessLine.LThickness = (int)value;
                return thicknessLine;
            }

            // The as operator gives null for anything that is not a boxed LineThickness, such as a
            // string, rather than throwing the way a cast would.
            var lineThickness = value as LineThickness?;

            if (!ImageSettingsClientScope.FreeDatabase(ref lineThickness))
            {
                return new LineSample();
            }

            // The array must hold at least six entries. This call passes a different constant from
            // the one the dash-style converter passes.
            var lines = (LineSample[])PcitureListClientScope.FreeDatabase(StreamConverterClientScope.FreeDatabase(StoreResolverClientScope.FreeDatabase()),
                                                         BitmapOptionsClientScope.FreeDatabase(28));

            switch (DatabaseListClientScope.FreeDatabase(ref lineThickness))
            {
                case LineThickness.Thickness1:
                    return lines[0];
                case LineThickness.Thickness2:
                    return lines[1];
                case LineThickness.Thickness3:
                    return lines[2];
                case LineThickness.Thickness4:
                    return lines[3];
                case LineThickness.Thickness5:
                    return lines[4];
                case LineThickness.Thickness6:
                    return lines[5];
                default:
                    throw XmlFileSetClientScope.FreeDatabase(StoreInvokerClientScope.FreeDatabase((object)DatabaseListClientScope.FreeDatabase(ref lineThickness)));
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null passes this cast, so thicknessLine is null in the null branches below; those
            // branches do not dereference it.
            var thicknessLine = (LineSample)value;

            // When the targetType check passes, the caller gets a number rather than an enum: 1
            // for null, otherwise the sample's own LThickness, even if that value matches no array
            // entry.
            if (AspectStreamClientScope.FreeDatabase(targetType, DirectoryCollectionClientScope.FreeDatabase(CommandStreamClientScope.FreeComponent())))
            {
                return value == null ? 1 : thicknessLine.LThickness;
            }

            // A null sample maps straight to Thickness1 without reaching the matching chain.
            if (value == null)
            {
                return LineThickness.Thickness1;
            }

            var lines = (LineSample[])PcitureListClientScope.FreeDatabase(StreamConverterClientScope.FreeDatabase(StoreResolverClientScope.FreeDatabase()),
                                                         BitmapOptionsClientScope.FreeDatabase(28));

            LineThickness lineThickness;
            // The first matching entry wins, so the order of checks must follow the array order
            // used in Convert.
            if (LineSample.ClearSymbol(thicknessLine, lines[0]))
            {
                lineThickness = LineThickness.Thickness1;
            }
            else if (LineSample.ClearSymbol(thicknessLine, lines[1]))
            {
                lineThickness = LineThickness.Thickness2;
            }
            else if (LineSample.ClearSymbol(thicknessLine, lines[2]))
            {
                lineThickness = LineThickness.Thickness3;
            }
            else if (LineSample.ClearSymbol(thicknessLine, lines[3]))
            {
                lineThickness = LineThickness.Thickness4;
            }
            else if (LineSample.ClearSymbol(thicknessLine, lines[4]))
            {
                lineThickness = LineThickness.Thickness5;
            }
            else if (LineSample.ClearSymbol(thicknessLine, lines[5]))
            {
                lineThickness = LineThickness.Thickness6;
            }
            else
            {
                // A sample equal to none of the six entries throws rather than defaulting to a
                // thickness.
                throw XmlFileSetClientScope.FreeDatabase(StoreInvokerClientScope.FreeDatabase(thicknessLine));
            }

            return lineThickness;
        }
    }
}
