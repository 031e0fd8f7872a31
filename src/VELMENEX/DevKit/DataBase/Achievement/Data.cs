/*
 * Achievement record that holds only a name.
 */
namespace VELMENEX.DevKit.DataBase.Achievement
{
    public class Data
    {
        public string name;
    }
}
