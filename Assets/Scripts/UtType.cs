/// <summary>
/// Value type tags; after NONE and ARRAY, each scalar kind is followed directly by its array kind,
/// so the two differ by one.
/// </summary>
public enum UtType
{
	NONE				= 0,

    ARRAY,

	ULONG,        ULONG_ARRAY,
	SLONG,        SLONG_ARRAY,
	FLOAT,        FLOAT_ARRAY,

	STRING,				STRING_ARRAY,

	VECTOR3D,     VECTOR3D_ARRAY,

	UTDICT,       UTDICT_ARRAY,
	UTTABLE,      UTTABLE_ARRAY,
	UTDATA,       UTDATA_ARRAY,

	VOIDPTR,      VOIDPTR_ARRAY,

	IDSTRING,     IDSTRING_ARRAY,
	KEYSTRING,    KEYSTRING_ARRAY
}
