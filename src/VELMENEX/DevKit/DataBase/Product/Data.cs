/*
 * Product record with a name, restore and subs flags that default to false, and a price.
 */
namespace VELMENEX.DevKit.DataBase.Product
{
    public class Data
    {
        public string name;
        public bool restore = false;
        public bool subs = false;
        public float price;
    }
}
