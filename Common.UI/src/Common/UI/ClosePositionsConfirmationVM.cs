/*
 * Builds the texts and flags for a close-positions confirmation dialog from two
 * PositionCloseFilter flag sets. The constructor sorts each of the three kinds (profitable,
 * unprofitable, pending) into one of three groups: absent from items, in items but not in
 * selectedItem, or in both. If no kind falls in the middle group, it sets a plain confirmation;
 * otherwise it sets a warning naming those kinds and a confirmation naming the kinds in both sets.
 */
using System.Collections.Generic;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Model.Client.Trade;

namespace Common.UI
{
    internal sealed class ClosePositionsConfirmationVM : SimpleTextVM
    {
        public ClosePositionsConfirmationVM(PositionCloseFilter items, PositionCloseFilter selectedItem)
        {
            // Kinds present in items but missing from selectedItem; a kind that lands here makes
            // its tri-state below true.
            PositionCloseFilter possibleValues = items & ~selectedItem;

            // True only for exactly these three flags together; any other value of items counts as
            // a partial close in the message.
            bool closeAll = items == (PositionCloseFilter.AccountProfitable
                          | PositionCloseFilter.AccountUnprofitable
                          | PositionCloseFilter.Pending);

            // Each tri-state is null when items lacks the kind, true when selectedItem lacks it,
            // and false when both have it. Example: items Profitable|Pending with selectedItem
            // Pending gives profit true, unprofit null, pending false.
            bool? profit = null;
            if ((items & PositionCloseFilter.AccountProfitable) == PositionCloseFilter.AccountProfitable)
            {
                profit = (possibleValues & PositionCloseFilter.AccountProfitable) == PositionCloseFilter.AccountProfitable;
            }
            bool? unprofit = null;
            if ((items & PositionCloseFilter.AccountUnprofitable) == PositionCloseFilter.AccountUnprofitable)
            {
                unprofit = (possibleValues & PositionCloseFilter.AccountUnprofitable) == PositionCloseFilter.AccountUnprofitable;
            }
            bool? pending = null;
            if ((items & PositionCloseFilter.Pending) == PositionCloseFilter.Pending)
            {
                pending = (possibleValues & PositionCloseFilter.Pending) == PositionCloseFilter.Pending;
            }


            // Every kind in items is also in selectedItem, so no warning is needed and closing is
            // always allowed here.
            if (profit != true && unprofit != true && pending != true)
            {
                CanClose = true;
                SuccessMessage = string.Format(Resources.Dialogs_ClosePositionsConfirmation_Message_AreYouSure,
                    closeAll ? Resources.Dialogs_ClosePositionsConfirmation_Message_All :
                    Resources.Dialogs_ClosePositionsConfirmation_Message_Selected);
                return;
            }

            ShowWarning = true;

            List<string> possibleValuesDef = new List<string>();
            List<string> possibleValuesTrue = new List<string>();

            List<KeyValuePair<bool?, string>> possibleValuesList = new List<KeyValuePair<bool?, string>>()
                {
                    new KeyValuePair<bool?,string>(profit, Resources.Dialogs_ClosePositionsOptions_Option_MarketProfitable),
                    new KeyValuePair<bool?,string>(unprofit, Resources.Dialogs_ClosePositionsOptions_Option_MarketUnprofitable),
                    new KeyValuePair<bool?,string>(pending, Resources.Dialogs_ClosePositionsOptions_Option_Pending)
               };
            // Null entries are skipped, true labels go to the warning list and false labels to the
            // confirmation list, each wrapped in angle brackets; in the example the warning names
            // the profitable label and the confirmation names the pending label.
            foreach (var t in possibleValuesList)
            {
                string k = "<" + t.Value + ">";
                if (t.Key == true)
                    possibleValuesDef.Add(k);
                if (t.Key == false)
                    possibleValuesTrue.Add(k);
            }
            string separator = Resources.Dialogs_ClosePositionsConfirmation_Message_Separator;
            WarnMessage = string.Format(Resources.Dialogs_ClosePositionsConfirmation_Message_NoOpenPositionsWithType, string.Join(separator, possibleValuesDef));
            SuccessMessage = string.Format(Resources.Dialogs_ClosePositionsConfirmation_Message_AreYouSure,
                                         string.Format(Resources.Dialogs_ClosePositionsConfirmation_Message_Just, Resources.Dialogs_ClosePositionsConfirmation_Message_All, string.Join(separator, possibleValuesTrue)));
            // Closing is allowed only if at least one kind is in both sets; in the example Pending
            // overlaps, so CanClose is true.
            CanClose = (items & selectedItem) != PositionCloseFilter.None;
        }

        public string WarnMessage { get; set; }
        public string SuccessMessage { get; set; }
        public bool CanClose { get; set; }
        public bool ShowWarning { get; set; }

        /// <summary>
        /// At most one of the two "can take time" flags is true at a time, and both are false
        /// whenever CanClose is false.
        /// </summary>
        public bool ShowCanTakeTimeWithBorder
        {
            get { return CanClose && ShowWarning; }
        }

        public bool ShowCanTakeTime
        {
            get { return CanClose && !ShowWarning; }
        }
    }
}
