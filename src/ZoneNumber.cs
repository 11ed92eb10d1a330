/*
 * Names twenty zones whose values run one below their suffix, so zone1 is 0 and zone20 is 19.
 */
using UnityEngine;

public enum ZoneNumber
{
	zone1,
	zone2,
	zone3,
	zone4,
	zone5,
	zone6,
	zone7,
	zone8,
	zone9,
	zone10,
	zone11,
	zone12,
	zone13,
	zone14,
	zone15,
	zone16,
	zone17,
	zone18,
	zone19,
	zone20
}
