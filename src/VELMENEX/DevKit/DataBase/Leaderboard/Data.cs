/*
 * Leaderboard record that holds only a name.
 */
namespace VELMENEX.DevKit.DataBase.Leaderboard
{
    public class Data
    {
        public string name;
    }
}
