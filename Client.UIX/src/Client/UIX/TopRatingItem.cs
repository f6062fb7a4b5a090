/*
 * Data holder for one ranked entry: image, name, amount with its currency, instrument name and
 * rank text. Every property can be set freely and none is validated.
 */
using System.Windows;
using System.Windows.Media.Imaging;

namespace Client.UIX
{
  internal sealed class TopRatingItem
  {
    public TopRatingItem() { }

    public BitmapImage Image { get; set; }
    
    public string Name { get; set; }
    
    public decimal Amount { get; set; }
    
    public string Currency { get; set; }
    
    public string InstrumentName { get; set; }
    
    public string TradeRank { get; set; }
  }
}
