/// <summary>
/// Long-backed messages where each is a single-bit flag, so several can be combined; NO_ERROR is
/// zero and TOTAL_MESSAGES is the plain number 25, not a bit.
/// </summary>
public enum WiiMessage : long
{
	NO_ERROR = 0L,
	DISC_01 = 1L,
	DISC_02 = 2L,
	DISC_03 = 4L,
	DISC_04 = 8L,
	CONT_01 = 16L,
	CONT_02 = 32L,
	CONT_03 = 64L,
	CONT_04 = 128L,
	CONT_05 = 256L,
	CONT_06 = 512L,
	CONT_07 = 1024L,
	CONT_08 = 2048L,
	CONT_09 = 4096L,
	CONT_10 = 8192L,
	CONT_11 = 16384L,
	NAND_01 = 32768L,
	NAND_02 = 65536L,
	NAND_03 = 131072L,
	NAND_07 = 262144L,
	NAND_08 = 524288L,
	NAND_11 = 1048576L,
	NAND_12 = 2097152L,
	WBCM_01 = 4194304L,
	WBCM_02 = 8388608L,
	TOTAL_MESSAGES = 25L,
}
