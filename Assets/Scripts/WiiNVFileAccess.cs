/*
 * Coroutines save, load, check and delete files and directories in console NAND storage, and check
 * free space there. Each file coroutine yields on async calls to one static NVFile or NVSystem, in
 * order, and reads success after every step. A run ends through setStatus, which records a READY
 * or ERROR state, flips pIsReady and may raise a player-facing system message. All instances share
 * that file handle and the status fields, so callers start one operation at a time and read
 * pIsReady or the counters afterwards. Usage counters come from WiiGetNVStatus;
 * WiiNVCreateGameDirectory needs them to be filled in first.
 */
using UnityEngine;
using System.Collections;
using System.IO;

[System.Serializable]
public class WiiNVFileAccess : MonoBehaviour {	
public string _fileName;
	/// <summary>
	/// Holds the data read by WiiLoadNVFile or built by WiiWriteBanner; each of those replaces it
	/// with a new buffer.
	/// </summary>
	public AlignedBuffer _Buffer;

	public Texture2D _Banner;
	public Texture2D[] _Icons;
	/// <summary>
	/// Result of the last CheckFile: true only when the file opened for reading.
	/// </summary>
	public bool mFileCheck = false;

	public static NVSystem _nvSystem = new NVSystem();
	
	/// <summary>
	/// The four usage counters start at -1 and are set back to -1 when a query fails, so -1 means
	/// unknown rather than zero.
	/// </summary>
	static private int mNVBlocks = -1;
	static private int mNVINodes = -1;	
	
	static private int mNVHomeBlocks = -1;
	static private int mNVHomeINodes = -1;	
	
	public static int pNVBlocks {
		get { return mNVBlocks; }
		set { mNVBlocks = value; }
	}

	public static int pNVINodes {
		get { return mNVINodes; }
		set { mNVINodes = value; }
	}

	public static int pNVHomeBlocks {
		get { return mNVHomeBlocks; }
		set { mNVHomeBlocks = value; }
	}

	public static int pNVHomeINodes {
		get { return mNVHomeINodes; }
		set { mNVHomeINodes = value; }
	}

	private static bool mIsReady = true;
	public static bool pIsReady {
		get { return mIsReady; }
	}
	private static string mStatusText = "Waiting for a command";
	private static WiiNVState mCurrentState = WiiNVState.READY;
	/// <summary>
	/// The single handle behind every file coroutine here; a second operation started before the
	/// first finishes would drive the same handle.
	/// </summary>
	private static NVFile mFile = new NVFile();
	
	/// <summary>
	/// Rounds a byte count up to a multiple of 32: 100 gives ((99|31)+1) = 128, 64 stays 64. An
	/// input of 0 wraps through uint and returns 0.
	/// </summary>
	private uint roundLength( uint l ) {
		return ((l-1)|31)+1;
	}

	/// <summary>
	/// Converts a buffer length into 16 KiB blocks, rounding up: 20000 bytes gives (19999|16383)+1
	/// = 32768, then 2 blocks; 16384 bytes gives 1. A length of 0 works out to 0 and is raised to
	/// the minimum of 1.
	/// </summary>
	private int CalcFileBlocksNeeded(AlignedBuffer buffer)
	{
		int result = ((buffer.length-1) | ((16 * 1024) - 1)) + 1;
		result /= 16 * 1024;
		if (result < 1)
		{
			result = 1;
		}
		return result;
	}
	
	/// <summary>
	/// States that compare at or above READY count as ready; anything below clears pIsReady. The
	/// system message is only raised for a not-ready state with a nonzero message, so passing 0
	/// changes status without showing the player anything.
	/// </summary>
	private void setStatus( WiiNVState state, string txt, int message ) {
		mCurrentState = state;
		mStatusText = txt;
		
		if ( mCurrentState >= WiiNVState.READY ) {
			mIsReady = true;
		} else { 
			mIsReady = false;
			if ( message != 0 ) {
				WiiManager.pInstance.SetSystemMessage( WiiState.NANDERROR, (WiiMessageType)message );
			}
		}
		Debug.Log( "NVFile Status = " + mStatusText );
	}

	public IEnumerator WiiDeleteNVFile(string filename) {
			// Sets the state directly rather than through setStatus, so pIsReady keeps its old
			// value until the delete finishes.
			mCurrentState = WiiNVState.DELETING;
			mStatusText = "Deleting the mFile";
			yield return _nvSystem.Delete(filename);
			Debug.Log(" _nvSystem.Delete("+filename+") = "+_nvSystem.success);
			Debug.Log(" _nvSystem.asyncResult == "+_nvSystem.asyncResult);
			if ( !_nvSystem.success )
			{
				setStatus( WiiNVState.ERROR, "Failed to delete the mFile", 0 );
			}
			else
			{
			    setStatus( WiiNVState.READY, "Deleting the mFile completed successfully", 0 );
			}
	}

	/// <summary>
	/// Creates the file, then opens, writes the whole buffer and closes it. The first failing step
	/// ends the run with an ERROR status naming that step, and later steps are skipped.
	/// </summary>
	public IEnumerator WiiSaveNVFile(string filename, AlignedBuffer buffer)
	{
			// create file
			mCurrentState = WiiNVState.WRITING;
			mStatusText = "Creating the mFile";
			yield return mFile.Create(filename, 63, 0);
			if ( !mFile.success )
			{
				setStatus( WiiNVState.ERROR, "Failed to create the mFile", 0 );
			}
			else
			{
				mStatusText = "Opening the mFile";
				yield return mFile.Open(filename, Access.ReadWrite);
				if ( !mFile.success ) {
					setStatus( WiiNVState.ERROR, "Failed to open the mFile", 0 );
				} else {
					mStatusText = "Writing the mFile";
					yield return mFile.Write(buffer, buffer.length);
					if ( !mFile.success ) {
						setStatus( WiiNVState.ERROR, "Failed to write the mFile", 0 );

					} else {
						mStatusText = "Closing the mFile";
						yield return mFile.Close();
						if ( !mFile.success ) {
							setStatus( WiiNVState.ERROR, "Failed to close the mFile", 0 );
						}	
						else {
							setStatus( WiiNVState.READY, "Creating and saving to the mFile completed successfully", 0 );
						}		
					}		
				}					
			}
		}

	/// <summary>
	/// Writes over a file that must already exist: it opens it, seeks to offset 0 so the write
	/// starts at the front, then writes and closes. Nothing is created here.
	/// </summary>
	public IEnumerator WiiSaveNVFileOnly(string filename, AlignedBuffer buffer) {
				mCurrentState = WiiNVState.WRITING;
				mStatusText = "Opening the mFile";
				yield return mFile.Open(filename, Access.ReadWrite);
				if ( !mFile.success ) {
					setStatus( WiiNVState.ERROR, "Failed to open the mFile", 0 );
				} else {
					
					mStatusText = "Seek the mFile";
						yield return mFile.Seek(0, SeekMode.Set);
						if ( !mFile.success ) {
							setStatus( WiiNVState.ERROR, "Failed to seek the mFile to the beginning", 0 );
							// Leaves the coroutine at once; the other failure branches stop by
							// falling through the if/else nesting.
							yield break;
						}
					
					mStatusText = "Writing the mFile";
					yield return mFile.Write(buffer, buffer.length);
					if ( !mFile.success ) {
						setStatus( WiiNVState.ERROR, "Failed to write the mFile", 0 );
					} else {
						mStatusText = "Closing the mFile";
						yield return mFile.Close();
						if ( !mFile.success ) {
							setStatus( WiiNVState.ERROR, "Failed to close the mFile", 0 );
						}	
						else {
							setStatus( WiiNVState.READY, "Creating and saving to the mFile completed successfully", 0 );
						}				
					}		
				}
			}
	                    
		
	/// <summary>
	/// Opens for reading, asks for the length, reads into a fresh buffer and closes it, setting
	/// ERROR at the first step that fails. On success the data is in _Buffer.
	/// </summary>
	public IEnumerator WiiLoadNVFile(string filename)
		{		
				Debug.Log(" INSIDE WiiLoadNVFile ");
				mCurrentState = WiiNVState.READING;	
				// open file
				mStatusText = "Opening the mFile";
				yield return mFile.Open(filename, Access.Read);
				Debug.Log(" mFile.Open("+filename+", Access.Read) = "+mFile.success);
				Debug.Log(" mFile.asyncResult == "+mFile.asyncResult);
				if ( !mFile.success ) {
					setStatus( WiiNVState.ERROR, "Failed to open the mFile", 0 );
				} else {
					// get length
					mStatusText = "Getting length of the mFile";
					yield return mFile.GetLength();
					Debug.Log("  mFile.GetLength() = "+mFile.length);
					if ( !mFile.success ) {
						setStatus( WiiNVState.ERROR, "Failed to get length of the mFile", 0 );
					} else {
						// read file contents
						var flength = mFile.length;		// ONE DOES NOT WANT TO DO THIS FOR A SCREENSHOT!!!
						Debug.Log("XXXX  flength = mFile.length; "+flength);
					// The buffer is the file length rounded up to 32 bytes and 32-byte aligned,
					// and the read asks for the full rounded length, so a 100-byte file is read
					// into a 128-byte buffer.
					_Buffer = new AlignedBuffer((int)roundLength(flength),AlignedBuffer.Memory.LowMEM1,32);	//ONE DOES NOT WANT TO DO THIS FOR A SCREENSHOT!!!
						mStatusText = "Reading mFile contents";
						yield return mFile.Read(_Buffer, _Buffer.length);						
						if ( !mFile.success ) {
							setStatus( WiiNVState.ERROR, "Failed to read the mFile", 0 );
						} else {							
							mStatusText = "Closing the mFile";
							yield return mFile.Close();
							if ( !mFile.success ) {
								setStatus( WiiNVState.ERROR, "Failed to close the mFile", 0 );
							}	
							else {
								setStatus( WiiNVState.READY, "Loading the mFile completed successfully", 0 );
							}				
						}
					}
				}
		
		}
	
	/// <summary>
	/// Turns an async error code into an ERROR status plus a player message. Codes with no case
	/// here, such as NOEXISTS, leave the status untouched, and the code is returned unchanged so
	/// callers can chain it.
	/// </summary>
	public Error CheckAsyncError(Error asyncerror)
	{
		int errorMessage = 0;
		switch( asyncerror )
		{
			case Error.AUTHENTICATION:
				errorMessage = (int)WiiMessageType.CONT_27;
				setStatus( WiiNVState.ERROR, "Wii system Authentication Error", errorMessage );
				break;
			case Error.MAXFILES:
				errorMessage = (int)WiiMessageType.CONT_23;
				setStatus( WiiNVState.ERROR, "Insufficient free i-nodes under home directory", errorMessage );
				break;
			case Error.MAXBLOCKS:
				errorMessage = (int)WiiMessageType.CONT_22;
				setStatus( WiiNVState.ERROR, "Insufficient free space under home directory", errorMessage );
				break;
			case Error.ECC_CRIT:
				errorMessage = (int)WiiMessageType.CONT_27;
				setStatus( WiiNVState.ERROR, "Wii system memory damages", errorMessage );
				break;
			case Error.CORRUPT:
				errorMessage = (int)WiiMessageType.CONT_28;
				setStatus( WiiNVState.ERROR, "memory corrupt", errorMessage );
				break;			
			// Both BUSY and ALLOC_FAILED show the same message.
			case Error.BUSY:
			case Error.ALLOC_FAILED:
				errorMessage = (int)WiiMessageType.CONT_31;
				setStatus( WiiNVState.ERROR, "memory alloc failed/busy", errorMessage );
				break;
			case Error.UNKNOWN:
				errorMessage = (int)WiiMessageType.CONT_32;
				setStatus( WiiNVState.ERROR, "Wii system memory damages", errorMessage );
				break;
		}
		return asyncerror;
	}

	public IEnumerator CheckFile(string filename)
	{
			mFileCheck = false;
			// Uses setStatus here, unlike the other file coroutines, so pIsReady drops to false
			// while the check runs.
			setStatus( WiiNVState.READING, "Opening the mFile", 0 );
			yield return mFile.Open(filename, Access.Read);
			Debug.Log(" mFile.Open("+filename+", Access.Read) = "+mFile.success);
			Debug.Log(" mFile.asyncResult == "+mFile.asyncResult);
				if ( !mFile.success ) 
				{
					setStatus( WiiNVState.ERROR, "Failed to open the mFile", 0 );
					// Runs after the generic open failure so that a known error code can replace
					// the status text and raise its player message.
					CheckAsyncError( mFile.asyncResult );
					// A missing file (NOEXISTS or ACCESS) sets ERROR without a player message, because
					// callers treat it as the normal reason to create the file.
					if ( mFile.asyncResult == Error.NOEXISTS || mFile.asyncResult == Error.ACCESS )
						setStatus( WiiNVState.ERROR, "Failed to open the mFile DOES NOT EXIST", 0 );
										
				}
				else 
				{				
					mFileCheck = true;
					yield return mFile.Close();
					
					Debug.Log(" mFile.Close() -- complete, mFileCheck = "+mFileCheck);
					setStatus( WiiNVState.READY, "Checking the mFile completed successfully", 0 );
				}				
		}

	public IEnumerator WiiWriteBanner()
	{
			Debug.Log(" ENTER WiiWriteBanner CONSTRUCTOR");
			// Builds the save banner from the _Banner texture and the _Icons array set in the
			// inspector; _Icons must not be null.
			var banner = new NVBanner(0,"NordeTix CrazyKarts","Sample Studio Corp.");
			Debug.Log(" EXIT WiiWriteBanner CONSTRUCTOR "+_Banner+" - "+_Icons.Length);
			banner.SetBanner( _Banner );
			Debug.Log(" EXIT SetBanner ");
			for (uint i = 0; i < _Icons.Length; ++i)
			{
				banner.SetIcon( i, _Icons[i] );
				banner.SetIconSpeed( i, NVBanner.Speed.fast );
			}
			// With fewer than eight icons, the slot after the last one gets noIcon; with three
			// icons, slot 3 gets it.
			if ( _Icons.Length < 8 )
				banner.SetIconSpeed((uint)_Icons.Length, NVBanner.Speed.noIcon );	
			// Saves through WiiSaveNVFile, which creates the file first, so this path is for a
			// banner that is not there yet.
			_Buffer = banner.GetBuffer();
			yield return StartCoroutine(WiiSaveNVFile(NVDirectory.home+"/banner.bin",_Buffer));
		
		}

	public IEnumerator WiiNVCreateBannerFile()
	{
			// Any failure to open the banner, not just a missing file, leaves mFileCheck false and
			// leads to rewriting it.
			yield return StartCoroutine(CheckFile(NVDirectory.home+"/banner.bin"));		
			
			if ( !mFileCheck )
			{
				Debug.Log(">>>>>>>>>>>>> Home directory is: "+NVDirectory.home);
				yield return StartCoroutine(WiiWriteBanner());
			}
			else
				{
					Debug.Log(" WiiLoadNVFile(NVDirectory.home + / + banner.bin) ");
					// An existing banner is read back into _Buffer rather than rebuilt.
					yield return StartCoroutine(WiiLoadNVFile(NVDirectory.home + "/"+"banner.bin"));
				}
		}

	public IEnumerator WiiNVCreateGameDirectory(NVDirectory _nvDir, string dirname)
	{
				// pNVINodes is -1 until WiiGetNVStatus succeeds, so calling this before that query
				// always takes the error branch.
				Debug.Log("pNVINodes = "+pNVINodes);
				if (pNVINodes > 0)
				{			
					// Changing into the directory serves as the existence test; only when that
					// fails is the directory created.
					yield return _nvDir.ChangeCurrent(NVDirectory.home +  "/" + dirname);		
					if ( !_nvDir.success)
					{
						Debug.Log(" _nvDir.asyncResult = "+_nvDir.asyncResult);
						Debug.Log("creating banner directory new directory");
						mStatusText = "creating banner directory";
						yield return _nvDir.Create(NVDirectory.home +  "/" + dirname, 48, 3);
						Debug.Log("_nvDir.success = "+_nvDir.success);
						if ( !_nvDir.success)
						{
							Debug.Log("Failed to create new directory");
						}									 
					}
					Debug.Log("_nvDir.ChangeCurrent() SUCCEEDED, Directory already exists"); 
			}
		
			else
			{
				Debug.Log("setStatus(WiiNVState.ERROR, FAILED"); 
				setStatus( WiiNVState.ERROR, "Failed: Not enough Inodes left", (int)WiiMessageType.CONT_23 );
			}
			
	
					
		}

	public IEnumerator WiiNVChangeDirectory(NVDirectory _nvDir, string dirname)
	{
			Debug.Log("WiiNVChangeDirectory(NVDirectory _nvDir, string dirname)");
			mStatusText = "changing directory";
			yield return _nvDir.ChangeCurrent(dirname);	
			if ( !_nvDir.success)
			{
				Debug.Log("Failed to change to directory "+dirname);
			}			
		}
		
	public IEnumerator WiiGetNVStatus()
	{
			// Queries what the home directory already uses, then what space is still free on the
			// system. Each query sets its own pair of counters, or -1 on failure.
			yield return _nvSystem.GetHomeDirUsage();
			if ( _nvSystem.success )
			{
				mNVHomeBlocks = (int)_nvSystem.homeDirBlocks;
				mNVHomeINodes = (int)_nvSystem.homeDirNodes;
			}
			else
			{
				mNVHomeBlocks = -1;
				mNVHomeINodes = -1;
			}
			Debug.Log(">>>>>>>>>>>>>(1) USED HOME BLOCKS = "+mNVHomeBlocks+" USED HOME INODES = "+mNVHomeINodes);
			yield return _nvSystem.GetAvailableArea();
			if ( _nvSystem.success )
			{
				mNVBlocks = (int)_nvSystem.availableBlocks;
				mNVINodes = (int)_nvSystem.availableNodes;
			}
			else
			{
				mNVBlocks = -1;
				mNVINodes = -1;
			}
			Debug.Log(">>>>>>>>>>>>>(1) FREE AVAILABLE BLOCKS = "+mNVBlocks+" FREE AVAILABLE INODES = "+mNVINodes);
		}
	
	public IEnumerator NANDMemoryStatusCheck(AlignedBuffer buffer)	//this is wrong
		{
			// Asks for the block count of this buffer and a single node.
			int bs = CalcFileBlocksNeeded(buffer);
			Debug.Log("NAND memory CalcFileBlocksNeeded = "+bs);
			yield return _nvSystem.Check(bs,1);	// how many NAND memory blocks do we require (refer to header image).
			if (_nvSystem.checkResult != 0)
			{
				if (_nvSystem.TestCheckResult(CheckResult.NOT_ENOUGH_BLOCKS_IN_HOME_DIR))
					setStatus( WiiNVState.ERROR, "Insufficient free space under home directory", (int)WiiMessageType.CONT_22 );
				else if (_nvSystem.TestCheckResult(CheckResult.NOT_ENOUGH_NODES_IN_HOME_DIR))
					setStatus( WiiNVState.ERROR, "Insufficient free i-nodes under home directory", (int)WiiMessageType.CONT_23 );
				if (_nvSystem.TestCheckResult(CheckResult.NOT_ENOUGH_BLOCKS_IN_SYS_DIR))
					setStatus( WiiNVState.ERROR, "Insufficient free space under system directory", (int)WiiMessageType.CONT_22 );
				else if (_nvSystem.TestCheckResult(CheckResult.NOT_ENOUGH_NODES_IN_SYS_DIR))
					setStatus( WiiNVState.ERROR, "Insufficient free i-nodes under system directory", (int)WiiMessageType.CONT_23 );
			}
		}
	
	/// <summary>
	/// Checks that the given blocks and nodes are free. checkResult is tested as flags, so a home
	/// shortage and a system shortage can both be reported. The system message is set second, so
	/// its text is the status left at the end.
	/// </summary>
	public IEnumerator NANDMemoryRequiredCheck(int blocks, int nodes)	//this is the correct call!!! use this one 
		{
			yield return _nvSystem.Check(blocks,nodes);	// how many NAND memory blocks do we require (refer to header image).
			if (_nvSystem.checkResult != 0)
			{
				if (_nvSystem.TestCheckResult(CheckResult.NOT_ENOUGH_BLOCKS_IN_HOME_DIR))
					setStatus( WiiNVState.ERROR, "Insufficient free space under home directory", (int)WiiMessageType.CONT_22 );
				else if (_nvSystem.TestCheckResult(CheckResult.NOT_ENOUGH_NODES_IN_HOME_DIR))
					setStatus( WiiNVState.ERROR, "Insufficient free i-nodes under home directory", (int)WiiMessageType.CONT_23 );
				if (_nvSystem.TestCheckResult(CheckResult.NOT_ENOUGH_BLOCKS_IN_SYS_DIR))
					setStatus( WiiNVState.ERROR, "Insufficient free space under system directory", (int)WiiMessageType.CONT_22 );
				else if (_nvSystem.TestCheckResult(CheckResult.NOT_ENOUGH_NODES_IN_SYS_DIR))
					setStatus( WiiNVState.ERROR, "Insufficient free i-nodes under system directory", (int)WiiMessageType.CONT_23 );
			}
				
		}
}
