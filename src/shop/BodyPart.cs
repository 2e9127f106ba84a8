/*
 * Enumerates shop item categories: ADS, COIN, individual body parts, and FULL.
 */
namespace shop
{
    public enum BodyPart
    {
        ADS,
        COIN,
        BELT,
        HEAD,
        JAWS,
        LEG,
        ARM,
        EYES,
        HAT,
        BODY,
        FULL
    }
}
