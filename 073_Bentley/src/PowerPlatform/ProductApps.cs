/*
 * Holds a set of application IDs in a lazily created list and answers whether a given ID is in it.
 * ProductApp wraps one ID and orders by it, which lets LookupApplication sort the list once and
 * binary-search it. The list starts empty and is filled only through the public InnerList, and
 * this must happen before the first query because the sort is not repeated.
 */
using System;
using System.Collections.Generic;

namespace Bentley.PowerPlatform
   {
    public struct ProductApp: IEquatable<ProductApp>, IComparable<ProductApp>
        {
        public int applicationId;

        internal ProductApp(
            int applicationIdArg
        )
            {
            applicationId = applicationIdArg;
            }
        
        public bool Equals(
            ProductApp other
        )
            {
            // Two apps are equal when their IDs match, since the ID is the struct's only field.
            return applicationId == other.applicationId;
            }

        public int CompareTo(
            ProductApp other
        )
            {
            // Compares rather than subtracts, so extreme values such as int.MinValue against 1
            // cannot overflow; for example 3 against 5 gives -1, and 5 against 3 gives 1.
            if (applicationId == other.applicationId)
                {
                return 0;
                }

            int returnVal = -1;
            // Equality was handled above, so this test only ever sees the greater case.
            if (applicationId >= other.applicationId)
                {
                returnVal = (-returnVal);
                }

            return returnVal;
            }
        }
        
    public static class ProductApps
        {
        static List<ProductApp> s_InnerList;

        /// <summary>
        /// Created empty on first read; no ID is added anywhere in this class.
        /// </summary>
        public static List<ProductApp> InnerList
            {
            get
                {
                if (null == s_InnerList)
                    {
                    s_InnerList = new List<ProductApp>();
                    }
                return s_InnerList;
                }
            }

        /// <summary>
        /// Set after the first sort and never cleared here, so IDs added afterwards stay unsorted.
        /// </summary>
        static bool IsSorted 
            { 
            get; 
            set; 
            }

        static bool LookupApplication(ref ProductApp applicationArg, int applicationId)
            {
            // Sort application list if it hasn't been used yet.
            if (!IsSorted)
                {
                InnerList.Sort();
                IsSorted = true;
                }

            // Search for application with specified application ID.
            int iApplication;
            ProductApp ProductApp = new ProductApp(); 
            ProductApp.applicationId = applicationId;
            // Negative when the ID is absent from the list.
            iApplication = InnerList.BinarySearch(ProductApp);

            // Return FALSE if application was not found.
            if (iApplication < 0)
                {
                return false;
                }

            // Copy application information to target.
            ProductApp ProductAppTarget = InnerList[iApplication];
            applicationArg = ProductAppTarget;
            return true;
            }

        /// <summary>
        /// The result is simply whether the ID is present in InnerList; for example, with nothing
        /// added, every ID gives false.
        /// </summary>
        public static bool IsApplicationVerified(int applicationId)
            {
            // If application not found, assume verified flag is false.
            bool returnVal;
            ProductApp applicationStruct = new ProductApp();
            returnVal = LookupApplication(ref applicationStruct, applicationId);
            return returnVal;
            }
        }
   }
