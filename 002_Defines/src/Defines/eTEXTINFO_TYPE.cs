/*
 * Text info kinds with fixed numbers: FORMATION is 3, MATCHVERSION is 4.
 */
namespace Defines
{
public enum eTEXTINFO_TYPE
{
FORMATION = 3
, MATCHVERSION = 4
}
}
