/*
 * Exposes one public string constant through a static, never-instantiated class.
 */
namespace com.LorleRo
{
    public static class ToweHero
    {
        public const string leaderboard_breaktowerman_rank = "LEADERBOARD_ID_PLACEHOLDER";
    }
}
