/*
 * Works out which trade line, if any, the cursor hits and reports the result to the ImageEventArgs
 * object given at construction. SortProcess walks the candidate lines in order and stops at the
 * first hit. SelectItem and ClearSelection update SelectedPosId and pass the outcome on through
 * AddAspect.
 */
#region using

using System;
using System.Windows;
using System.Collections.Generic;
using GarsaVik.Client.Chart.ViewModel.Tools;
using Client.Contracts;

#endregion

namespace Client.Chart
{
    #region Internal Classes

    internal sealed class TradeLinePicker
    {
        #region Constructors (1) 

        public TradeLinePicker(ImageEventArgs previousOutputs)
        {
            previousOutput = previousOutputs;
        }

        #endregion Constructors 

        #region Properties (1) 

        public Guid SelectedPosId { get; private set; }

        #endregion Properties 

        #region Methods (3) 

        /// <summary>
        /// A line is hit when BaseTool.AttachOptions returns less than 5. It is tested first
        /// against P1, then against P2, then against the segment between them, and earlier list
        /// entries win. An empty list changes nothing, so SelectedPosId keeps its previous value.
        /// </summary>
        public void SortProcess(PathProvider owner, List<FunctionType> previousOutputs, Point cursorPosition)
        {
            if(previousOutputs.Count > 0)
            {
                foreach(var item in previousOutputs)
                {
                    const double deviation = 5;
                    var distance1 = BaseTool.AttachOptions(owner, cursorPosition, item.P1, scale: true);

                    if(distance1 < deviation)
                    {
                        SelectItem(item);
                        return;
                    }

                    var distance2 = BaseTool.AttachOptions(owner, cursorPosition, item.P2, scale: true);


                    if(distance2 < deviation)
                    {
                        SelectItem(item);
                        return;
                    }
                    
                    // If P2 has an infinite X, it is replaced by a point at int.MaxValue with the
                    // same Y before the distance is measured.
                    var distance3 = BaseTool.AttachOptions(owner, cursorPosition, item.P1, double.IsInfinity(item.P2.X) ? new Point(int.MaxValue, item.P2.Y) : item.P2, scale: true);
                    
                    if(distance3 < deviation)
                    {
                        // With an infinite P2, only the id is recorded and AddAspect is not
                        // called. With a finite P2, the hit counts only if the cursor X lies
                        // strictly between P1.X and P2.X. For example, with P1.X 100 and P2.X 200,
                        // a cursor at 150 selects the line but one at 100 does not.
                        if(double.IsInfinity(item.P2.X))
                        {
                            SelectedPosId = item.PositionId;
                        }
                        else
                        {
                            if(cursorPosition.X > item.P1.X && cursorPosition.X < item.P2.X)
                            {
                                SelectItem(item);
                            }
                        }

                        // The method returns after a hit near the segment even when the X test
                        // failed, so the earlier selection is neither replaced nor cleared.
                        return;
                    }
                }

                // No line matched. The selection is cleared, and the first entry is used only to
                // pass on whether its P2.X is infinite.
                var position = previousOutputs[0];
                ClearSelection(position);
            }
        }

        private void SelectItem(FunctionType item)
        {
            SelectedPosId = item.PositionId;
            previousOutput.AddAspect(item.PositionId, item.Creator, double.IsInfinity(item.P2.X));
        }

        private void ClearSelection(FunctionType mostSuitable)
        {
            SelectedPosId = Guid.Empty;
            previousOutput.AddAspect(SelectedPosId, null, double.IsInfinity(mostSuitable.P2.X));
        }

        #endregion Methods 

        #region Fields (2) 

        private const int Deviation = 5;
        private readonly ImageEventArgs previousOutput;

        #endregion Fields 
    }

    #endregion Public Classes 
}
