/*
 * Enumerates shop outfit names, ending with UNKNOWN; values number from 0 in order, so inserting
 * one shifts every later value.
 */
namespace shop
{
    public enum OutfitName
    {
        STANDARD,
        SANTA,
        STUDENT,
        INDIAN,
        ELEGANT1,
        ELEGANT2,
        NEWYORK1,
        NEWYORK2,
        LORD,
        PWORKER,
        BUNNY,
        CARROT,
        SAUSAGE,
        HIP_HOP1,
        HIP_HOP2,
        HIP_HOP3,
        GREMLIN,
        BLACK,
        YELLOW,
        UNKNOWN
    }
}
