/*
 * Lists three item kinds, OBSTACLE, POWER_UP and COIN, numbered 0 to 2 in that order.
 */
namespace DefaultNamespace
{
    public enum Bar
    {
        OBSTACLE, POWER_UP, COIN
    }
}
