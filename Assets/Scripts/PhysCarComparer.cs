/*
 * Sorts PhysCar objects by a selectable criterion, forwarding each comparison to PhysCar.CompareTo
 * with the stored ComparisonMethod, so set the mode before sorting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * Use this comparer for delegating different types of comparisons
 * */

public class PhysCarComparer : IComparer<PhysCar>
{

    public enum ComparisonMethod
    {
        DISTANCE_COVERED,
        COINS_COLLECTED,
        POINTS,
        LAP_TIME,
        RACE_TIME,
        PLAYER_ID,
        POSITION,
        END
    }

    ComparisonMethod mComparisonMethod;

#region PUBLIC PROPERTIES

    public ComparisonMethod pComparisonMethod
    {
        get { return mComparisonMethod; }
        set { mComparisonMethod = value; }
    }

#endregion


#region PUBLIC METHODS

    /// <summary>
    /// Calls CompareTo on p1, so p1 must not be null; the result's sign comes entirely from PhysCar
    /// for the current mode.
    /// </summary>
    public int Compare(PhysCar p1, PhysCar p2)
    {
        return p1.CompareTo(p2, mComparisonMethod);
    }

#endregion
}
