/*
 * Orders entries, each a List of strings, by the double that penmapcore.net.primitives.getdouble
 * returns for the first string, so a non-generic sort can put them in ascending numeric order.
 */
using System.Collections;
using System.Collections.Generic;

namespace galnevex {
    /// sorts name+points by their number
    public class SortNumbersCompareClass : IComparer {
        #region IComparer Members
        int IComparer.Compare( object A, object B ) {
            try {
                List<string> x = (List<string>)A;
                List<string> y = (List<string>)B;
                // If either list is empty, or any cast or call below throws, the pair compares
                // equal (0) instead of failing the sort, so those entries get no defined order.
                if( x.Count > 0 && y.Count > 0 ) {
                    double xNumber = penmapcore.net.primitives.getdouble( x[0], 0 );
                    double yNumber = penmapcore.net.primitives.getdouble( y[0], 0 );
                    if( xNumber < yNumber ) {
                        return -1;
                    }
                    if( xNumber > yNumber ) {
                        return 1;
                    }
                    return 0;
                }
                return 0;
            } catch {
                return 0;
            }
        }
        #endregion
    }
}
