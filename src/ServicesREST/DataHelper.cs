/*
 * Supplies Book, Author and User as known types; the provider argument is ignored, and each call
 * builds a new list.
 */
using System.Collections.Generic;
using System.Reflection;
using bookstore.Data;

namespace bookstore.ServicesREST
{
    public static class DataHelper
    {
        public static IEnumerable<System.Type> GetKnownTypes(ICustomAttributeProvider provider)
        {
            return new List<System.Type>
            {
                typeof (Book),
                typeof (Author),
                typeof (User)
            };
        }
    }
}
