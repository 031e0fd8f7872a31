/*
 * Declares three empty classes, Achievement, Leaderboard and Product, with no members.
 */
namespace VELMENEX.DataManager
{
    public class Achievement
    {
    }

    public class Leaderboard
    {
    }

    public class Product
    {
    }
}
