/*
 * Static mutable item name and nullable id, shared app-wide and initially null.
 */
using System;

namespace RalbeTo.Model
{
    public static class InvoiceModel
    {
        public static string Itemname=null;
        public static Nullable<int> ItemId=null;
    }
}
