/*
 * Holds two spatial reference identifiers: a default for positions and one named for metres.
 */
namespace Obdero.ErpShared.Constants;

public static class PositionConstants
{
    public const int SRID = 4326;
    public const int METRES_SRID = 3112;
}
