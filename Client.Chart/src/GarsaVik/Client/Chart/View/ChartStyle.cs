/*
 * Builds the colours a chart draws with from the theme's chart resources for one colour scheme and
 * style index, and remaps colours into that scheme through an indexer. The constructor reads each
 * colour by its string key. It turns the frame, background and foreground colours into GDI+ pens
 * and brushes, and the rest into LineStyle and FillStyle objects. It then loads two button images
 * and fills the remapping table. The images come through a static cache shared by all instances,
 * while the remapping table belongs to one instance and is filled once during construction.
 */
using System.Collections.Generic;
using GarsaVik.Model.Client;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GarsaVik.Client.Chart.Tools;
using System.Drawing;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Model.Programming.Indicators;
using Color = System.Windows.Media.Color;
using Pen = System.Drawing.Pen;
using Brush = System.Drawing.Brush;
using ColorConverter = System.Windows.Media.ColorConverter;

namespace GarsaVik.Client.Chart.View
{
    public sealed class ChartStyle: IChartStyle
    {
        /// <summary>
        /// Keys into the dictionary returned by ThemeManager.GetChartColorSchemeResources. Each
        /// must name an entry holding a System.Windows.Media.Color, because the constructor unboxes
        /// the value with a direct cast, and a null entry or one of another type makes construction
        /// throw.
        /// </summary>
        public const string ForegroundActiveColor = "ChartForegroundActiveColor";

        public const string BackgroundColor = "ChartBackgroundColor";
        public const string ForegroundColor = "ChartForegroundColor";

        public const string UpBarBorderColor = "ChartUpBarBorderColor";
        public const string UpBarFillColor = "ChartUpBarFillColor";
        public const string DownBarBorderColor = "ChartDownBarBorderColor";
        public const string DownBarFillColor = "ChartDownBarFillColor";
        public const string ZeroBarBorderColor = "ChartZeroBarBorderColor";

        public const string VolumesColor = "ChartVolumesColor";

        public const string PriceLineColor = "ChartPriceLineColor";
        public const string PriceTextColor = "ChartPriceTextColor";

        public const string AskColor = "ChartAskColor";
        public const string AskFillColor = "ChartAskFillColor";

        public const string BidColor = "ChartBidColor";
        public const string BidFillColor = "ChartBidFillColor";

        public const string HeaderColor = "ChartHeaderColor";
        public const string DayLineColor = "ChartDayLineColor";

        public const string GridColor = "ChartGridColor";
        public const string GridMajorColor = "ChartGridMajorColor";
        public const string GridMediumColor = "ChartGridMediumColor";
        public const string GridMinorColor = "ChartGridMinorColor";
        /// <summary>
        /// Торговля и график
        /// </summary>
        public const string TradePositionLineColor = "ChartTradePositionLineColor";
        public const string TradeStopLossLineColor = "ChartTradeStopLossLineColor";
        public const string TradeTakeProfitLineColor = "ChartTradeTakeProfitLineColor";

        public const string TradePositionLineHlColor = "ChartTradePositionLineHlColor";
        public const string TradeStopLossLineHlColor = "ChartTradeStopLossLineHlColor";
        public const string TradeTakeProfitLineHlColor = "ChartTradeTakeProfitLineHlColor";

        public const string TradePositionLineShadowColor = "ChartTradePositionLineShadowColor";
        public const string TradeStopLossLineShadowColor = "ChartTradeStopLossLineShadowColor";
        public const string TradeTakeProfitLineShadowColor = "ChartTradeTakeProfitLineShadowColor";
        /// <summary>
        /// История сделок
        /// </summary>
        public const string HistoryCircleFillColor = "ChartHistoryCircleFillColor";
        public const string HistoryCircleFillHlColor = "ChartHistoryCircleFillHlColor";
        public const string HistoryCircleLineColor = "ChartHistoryCircleLineColor";

        public const string HistoryLineBuyColor = "ChartHistoryLineBuyColor";
        public const string HistoryLineBuyHlColor = "ChartHistoryLineBuyHlColor";
        public const string HistoryLineSellColor = "ChartHistoryLineSellColor";
        public const string HistoryLineSellHlColor = "ChartHistoryLineSellHlColor";

        public const string HistoryTriangleBuyFillColor = "ChartHistoryTriangleBuyFillColor";
        public const string HistoryTriangleSellFillColor = "ChartHistoryTriangleSellFillColor";
        public const string HistoryTriangleCloseFillColor = "ChartHistoryTriangleCloseFillColor";

        public const string HistoryTriangleBuyLineColor = "ChartHistoryTriangleBuyLineColor";
        public const string HistoryTriangleSellLineColor = "ChartHistoryTriangleSellLineColor";
        public const string HistoryTriangleCloseLineColor = "ChartHistoryTriangleCloseLineColor";
        /// <summary>
        /// Список торговых систем
        /// </summary>
        public const string TradeSystemsListFrameBorderColor = "TradeSystemsListFrameBorderColor";
        public const string TradeSystemsListFrameBackgroundColor = "TradeSystemsListFrameBackgroundColor";
        public const string TradeSystemsListTextColor = "TradeSystemsListTextColor";
        public const string TradeSystemsListTextHoverColor = "TradeSystemsListTextHoverColor";

        #region Constructor
        /// <summary>
        /// Takes the scheme currently selected in ThemeManager and style index 0 at the moment of
        /// construction. A later scheme change needs a new instance, because the colours are read
        /// only here.
        /// </summary>
        public ChartStyle()
            :this(ThemeManager.CurrentColorScheme)
        {
        }

        /// <summary>
        /// The indexer always looks up with full alpha, so only entries whose key has alpha 255 can
        /// ever be matched. Keys are source colours and values their replacements.
        /// </summary>
        private readonly Dictionary<Color, Color> _pallete = new Dictionary<Color, Color>();
		
		/// <summary>
		/// ColorSchemeName is assigned first because GetImg and FillPallete, both called later
		/// here, read it. Moving the assignment down would key the image cache and the DarkBlue
		/// check on the enum's default value.
		/// </summary>
		public ChartStyle(ThemeManager.ColorSchemeName colorSchemeName, int styleIndex = 0)
		{		
		    this.ColorSchemeName = colorSchemeName;
			
            // The font size scales with horizontal DPI. A DpiXScale of 1.25 gives 7.0 × 1.25 =
            // 8.75 points, and 1.0 keeps 7.
            this.Font = new Font(DbStorage.DefaultFont, (float) (7.0 * CommonHelper.DpiXScale));

            // Each value read from this object below is unboxed to a WPF Color, and a null result
            // makes that cast throw.
            var chartStylesResources = ThemeManager.GetChartColorSchemeResources(colorSchemeName, styleIndex);

			// The frame pen and the Foreground brush share ForegroundColor, and only
			// ActiveFramePen uses the active colour. ExtractColor is needed because Pen and
			// SolidBrush are GDI+ types taking System.Drawing.Color, while the styles below keep
			// the WPF Color as it is.
			FramePen = new Pen(ExtractColor((Color) chartStylesResources[ForegroundColor]), 1);		    
            ActiveFramePen = new Pen(ExtractColor((Color) chartStylesResources[ForegroundActiveColor]), 1);
			Background = new SolidBrush(ExtractColor((Color) chartStylesResources[BackgroundColor]));
			Foreground = new SolidBrush(ExtractColor((Color) chartStylesResources[ForegroundColor]));

			UpBarBorderStyle = new LineStyle { Color = ((Color) chartStylesResources[UpBarBorderColor]) };
			UpBarFillStyle = new FillStyle { Color = ((Color) chartStylesResources[UpBarFillColor]) };
			DownBarBorderStyle = new LineStyle { Color = (Color) chartStylesResources[DownBarBorderColor] };
			DownBarFillStyle = new FillStyle { Color = (Color) chartStylesResources[DownBarFillColor] };
			ZeroBarBorderStyle = new LineStyle { Color = (Color)chartStylesResources[ZeroBarBorderColor] };
           	VolumesStyle = new LineStyle { Color = ((Color)chartStylesResources[VolumesColor]) };

			PriceLineStyle = new LineStyle { Color = ((Color)chartStylesResources[PriceLineColor]) };
			PriceTextStyle = new FillStyle { Color = ((Color) chartStylesResources[PriceTextColor]) };

			AskStyle = new LineStyle { Color = ((Color)chartStylesResources[AskColor]) };
			AskFillStyle = new FillStyle { Color = ((Color)chartStylesResources[AskFillColor]) };
			BidStyle = new LineStyle { Color = ((Color)chartStylesResources[BidColor]) };
			BidFillStyle = new FillStyle { Color = ((Color)chartStylesResources[BidFillColor]) };

			HeaderStyle = new FillStyle { Color = ((Color)chartStylesResources[HeaderColor]) };
			// Day separators are dashed. Of the grid styles, GridStyle is set Solid and
			// GridStyleMinor None, while Major and Medium keep whatever DashStyle LineStyle has by
			// default.
			DayLineStyle = new LineStyle
			               	{Color = ((Color) chartStylesResources[DayLineColor]), DashStyle = LineDashStyle.Dash};

			GridStyle = new LineStyle
			            	{Color = ((Color) chartStylesResources[GridColor]), DashStyle = LineDashStyle.Solid};
			GridStyleMajor = new LineStyle
			                 	{Color = ((Color) chartStylesResources[GridMajorColor])};
			GridStyleMedium = new LineStyle
			                  	{Color = ((Color) chartStylesResources[GridMediumColor])};
			GridStyleMinor = new LineStyle
			                 	{Color = ((Color) chartStylesResources[GridMinorColor]), DashStyle = LineDashStyle.None};

			// Position lines are dotted and stop-loss and take-profit lines dashed. The same
			// pattern repeats for the Hl and Shadow variants, so the three variants of one line
			// differ only in colour.
			TradePositionLineStyle = new LineStyle
				{
					Color = ((Color) chartStylesResources[TradePositionLineColor]), 
					DashStyle = LineDashStyle.Dot
				};

			TradeStopLossLineStyle = new LineStyle
				{
					Color = ((Color) chartStylesResources[TradeStopLossLineColor]), 
					DashStyle = LineDashStyle.Dash
				};

			TradeTakeProfitLineStyle = new LineStyle
				{
					Color = ((Color) chartStylesResources[TradeTakeProfitLineColor]), 
					DashStyle = LineDashStyle.Dash
				};

			TradePositionLineStyleHl = new LineStyle
				{
					Color = ((Color) chartStylesResources[TradePositionLineHlColor]), 
					DashStyle = LineDashStyle.Dot
				};

			TradeStopLossLineStyleHl = new LineStyle
				{
					Color = ((Color) chartStylesResources[TradeStopLossLineHlColor]),
					DashStyle = LineDashStyle.Dash
				};

			TradeTakeProfitLineStyleHl = new LineStyle
				{
					Color = ((Color) chartStylesResources[TradeTakeProfitLineHlColor]),
					DashStyle = LineDashStyle.Dash
				};

			TradePositionLineStyleShadow = new LineStyle
				{
					Color = ((Color) chartStylesResources[TradePositionLineShadowColor]), 
					DashStyle = LineDashStyle.Dot
				};

			TradeStopLossLineStyleShadow = new LineStyle
				{
					Color = ((Color) chartStylesResources[TradeStopLossLineShadowColor]),
					DashStyle = LineDashStyle.Dash
				};

			TradeTakeProfitLineStyleShadow = new LineStyle
				{
					Color = ((Color) chartStylesResources[TradeTakeProfitLineShadowColor]), 
					DashStyle = LineDashStyle.Dash
				};

			// History circle and triangle styles and the trade-system list styles set only Color
			// and leave the rest at their defaults. Only the four history buy and sell line styles
			// also force Solid dashes.
			HistoryCircleFillStyle = new FillStyle
				{
					Color = ((Color) chartStylesResources[HistoryCircleFillColor]),
				};

			HistoryCircleFillStyleHl = new FillStyle
				{
					Color = ((Color) chartStylesResources[HistoryCircleFillHlColor]),
				};

			HistoryCircleLineStyle = new LineStyle
				{
					Color = ((Color) chartStylesResources[HistoryCircleLineColor]),
				};

			HistoryLineBuyStyle = new LineStyle
				{
					Color = ((Color) chartStylesResources[HistoryLineBuyColor]), 
					DashStyle = LineDashStyle.Solid
				};
			HistoryLineBuyStyleHl = new LineStyle
				{
					Color = ((Color) chartStylesResources[HistoryLineBuyHlColor]), 
					DashStyle = LineDashStyle.Solid
				};

			HistoryLineSellStyle = new LineStyle
				{
					Color = ((Color) chartStylesResources[HistoryLineSellColor]),
					DashStyle = LineDashStyle.Solid
				};

			HistoryLineSellStyleHl = new LineStyle
				{
					Color = ((Color) chartStylesResources[HistoryLineSellHlColor]), 
					DashStyle = LineDashStyle.Solid
				};

			HistoryTriangleBuyFillStyle = new FillStyle
				{
					Color = ((Color) chartStylesResources[HistoryTriangleBuyFillColor])
				};

			HistoryTriangleSellFillStyle = new FillStyle
				{
					Color = ((Color) chartStylesResources[HistoryTriangleSellFillColor])
				};

			HistoryTriangleCloseFillStyle = new FillStyle
				{
					Color = ((Color) chartStylesResources[HistoryTriangleCloseFillColor])
				};

			HistoryTriangleBuyLineStyle = new LineStyle
				{
					Color = ((Color) chartStylesResources[HistoryTriangleBuyLineColor])
				};

			HistoryTriangleSellLineStyle = new LineStyle
				{
					Color = ((Color) chartStylesResources[HistoryTriangleSellLineColor])
				};

			HistoryTriangleCloseLineStyle = new LineStyle
				{
					Color = ((Color) chartStylesResources[HistoryTriangleCloseLineColor])
				};

			TradeSystemsListFrameFillStyle = new FillStyle
				{
					Color = ((Color) chartStylesResources[TradeSystemsListFrameBackgroundColor])
				};

			TradeSystemsListFrameLineStyle = new LineStyle
				{
					Color = ((Color) chartStylesResources[TradeSystemsListFrameBorderColor])
				};

			TradeSystemsListTextStyle = new FillStyle
				{
					Color = ((Color) chartStylesResources[TradeSystemsListTextColor])
				};
			TradeSystemsListTextHlStyle = new FillStyle
				{
					Color = ((Color) chartStylesResources[TradeSystemsListTextHoverColor])
				};

			// Both images come through GetImg and so from the static cache. They are the same
			// Bitmap objects handed to every ChartStyle of this scheme once cached, shared rather
			// than owned by this instance.
			TradeSystemsListStartBitmap = GetImg("/GarsaVik.Client.Chart;component/Images/TradeSystemStart.png");
			TradeSystemsListStopBitmap = GetImg("/GarsaVik.Client.Chart;component/Images/TradeSystemStop.png");

			// Runs last and once per instance. A second call would pass keys already present to
			// Dictionary.Add and throw ArgumentException.
			FillPallete();
		}
        #endregion

        /// <summary>
        /// Being static, the cache is shared by all instances and outlives them, and entries are
        /// never removed. Keys join the scheme name and the resource path, so each scheme keeps its
        /// own copy of an image.
        /// </summary>
        private static readonly Dictionary<string, Bitmap> ImgCache  = new Dictionary<string, Bitmap>();

        /// <summary>
        /// Maps a colour into this scheme while keeping its transparency. Opaque colours are looked
        /// up as they are. For a translucent colour, alpha is forced to 255 for the lookup, and a
        /// match gets the original alpha back: a colour with A = 128 whose opaque form is a key
        /// returns that key's value with A = 128. Unmatched colours come back unchanged. Only one
        /// lookup is made, so mappings never chain.
        /// </summary>
        public Color this[Color sourceColor]
        {
            get
            {

                if (sourceColor.A == byte.MaxValue)
                {
                    if (_pallete.ContainsKey(sourceColor))
                    {
                        return _pallete[sourceColor];
                    }
                    return sourceColor;
                }
                var initialAlpha = sourceColor.A;
                // Color is a struct, so these writes change only the local copy of the argument.
                // The restore keeps an unmatched colour returned exactly as it came in.
                sourceColor.A = byte.MaxValue;
            	    if (_pallete.ContainsKey(sourceColor))
                    {
                        Color col = _pallete[sourceColor];
                        sourceColor.A = initialAlpha;
                        col.A = initialAlpha;
                        return col;
                    }
                sourceColor.A = initialAlpha;
                return sourceColor;
            }
        }

        public Font Font { get; private set; }

        public Pen FramePen { get; private set; }

        public Pen ActiveFramePen { get; private set; }

        public Brush Background { get; private set; }

        public Brush Foreground { get; private set; }

        public LineStyle UpBarBorderStyle { get; private set; }

        public FillStyle UpBarFillStyle { get; private set; }

        public LineStyle DownBarBorderStyle { get; private set; }

        public FillStyle DownBarFillStyle { get; private set; }

        public LineStyle ZeroBarBorderStyle { get; private set; }

        public LineStyle VolumesStyle { get; private set; }


        /// <summary>
        /// PriceLineStyle and PriceTextStyle are the only styles with public setters, so holders of
        /// this instance can replace them after construction. The rest are fixed once the
        /// constructor ends.
        /// </summary>
        public LineStyle PriceLineStyle { get; set; }

        public FillStyle PriceTextStyle { get; set; }

        public LineStyle AskStyle { get; private set; }
      
        public FillStyle AskFillStyle { get; private set; }
       
        public LineStyle BidStyle { get; private set; }
     
        public FillStyle BidFillStyle { get; private set; }

        public FillStyle HeaderStyle { get; private set; }

        public LineStyle DayLineStyle { get; private set; }

        public LineStyle GridStyle { get; private set; }

        public LineStyle GridStyleMajor { get; private set; }

        public LineStyle GridStyleMedium { get; private set; }

        public LineStyle GridStyleMinor { get; private set; }


        public LineStyle TradeTakeProfitLineStyleShadow { get; private set; }

        public LineStyle TradeStopLossLineStyleShadow { get; private set; }

        public LineStyle TradePositionLineStyleShadow { get; private set; }


        public LineStyle TradeTakeProfitLineStyleHl { get; private set; }

        public LineStyle TradeStopLossLineStyleHl { get; private set; }

        public LineStyle TradePositionLineStyleHl { get; private set; }


        public LineStyle TradeTakeProfitLineStyle { get; private set; }

        public LineStyle TradeStopLossLineStyle { get; private set; }

        public LineStyle TradePositionLineStyle { get; private set; }


        public LineStyle HistoryTriangleCloseLineStyle { get; private set; }

        public LineStyle HistoryTriangleSellLineStyle { get; private set; }

        public LineStyle HistoryTriangleBuyLineStyle { get; private set; }

        public FillStyle HistoryTriangleCloseFillStyle { get; private set; }

        public FillStyle HistoryTriangleSellFillStyle { get; private set; }

        public FillStyle HistoryTriangleBuyFillStyle { get; private set; }
     
        public LineStyle HistoryLineSellStyleHl { get; private set; }

        public LineStyle HistoryLineSellStyle { get; private set; }

        public LineStyle HistoryLineBuyStyleHl { get; private set; }

        public LineStyle HistoryLineBuyStyle { get; private set; }

        public LineStyle HistoryCircleLineStyle { get; private set; }

        public FillStyle HistoryCircleFillStyleHl { get; private set; }

        public FillStyle HistoryCircleFillStyle { get; private set; }

        public FillStyle TradeSystemsListFrameFillStyle { get; private set; }

        public LineStyle TradeSystemsListFrameLineStyle { get; private set; }

        public FillStyle TradeSystemsListTextStyle { get; private set; }
        
        public FillStyle TradeSystemsListTextHlStyle { get; private set; }

        public Bitmap TradeSystemsListStartBitmap { get; private set; }

        public Bitmap TradeSystemsListStopBitmap { get; private set; }

        public ThemeManager.ColorSchemeName ColorSchemeName { get; private set; }

        /// <summary>
        /// Copies the four WPF channels byte for byte into a GDI+ Color, with no colour-space
        /// conversion.
        /// </summary>
        private static System.Drawing.Color ExtractColor(Color color)
        {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

		/// <summary>
		/// Builds the classic-to-white remapping that the indexer uses. Under the DarkBlue scheme
		/// (the Classic one, whose colours are the classic palette itself) it returns at once, so
		/// the palette stays empty and the indexer maps nothing.
		/// </summary>
		private void FillPallete()
		{
			if (ColorSchemeName == ThemeManager.ColorSchemeName.DarkBlue) return;
			// Each classic cell pairs with the white cell at the same position, and both are
			// parsed as hex strings after a '#' is prepended. The loop bounds come from the
			// classic table alone, so the white table must be at least as large in both dimensions
			// or indexing throws.
			string[,] classic = ColorPicker.ClassicPalette
            		, white = ColorPicker.WhitePalette;
			for (int i = 0; i < classic.GetLength(0); i++)
				for (int j = 0; j < classic.GetLength(1); j++)
				{
					Color cl = (Color)ColorConverter.ConvertFromString("#" + classic[i, j])
						, wh = (Color)ColorConverter.ConvertFromString("#" + white[i, j]);
					// Dictionary.Add throws ArgumentException if two classic cells parse to the
					// same colour, so the classic table must hold distinct colours.
					_pallete.Add(cl, wh);
				}
			// These two mappings are added after the tables, and Add throws if either key already
			// came from them. With a single lookup, YellowA400 becomes GreenA400 and stops there,
			// while GreenA400 itself becomes Green900.
			_pallete.Add(ColorsNames.GreenA400, ColorsNames.Green900);
			_pallete.Add(ColorsNames.YellowA400, ColorsNames.GreenA400);
		}

	    /// <summary>
	    /// Returns the image for a resource path under this instance's scheme, and loads it through
	    /// ThemeManager and GuiHelper only on the first request for that scheme and path. For
	    /// example, the start image under DarkBlue is cached as
	    /// "DarkBlue/GarsaVik.Client.Chart;component/Images/TradeSystemStart.png", since the enum
	    /// concatenates as its name.
	    /// </summary>
	    private Bitmap GetImg(string resource)
		{
            string resKey = ColorSchemeName + resource;

            Bitmap img;
            if (!ImgCache.TryGetValue(resKey, out img))
            {
                // The resource is cast to BitmapImage and the converted image to Bitmap, and a
                // resource of another type makes the cast throw. Nothing is cached when that
                // happens, so a later call tries again.
                img = (Bitmap) GuiHelper.GetImage((BitmapImage) ThemeManager.GetResource(resource, ColorSchemeName));
                ImgCache.Add(resKey, img);
            }
            return img;
		}
    }
}
