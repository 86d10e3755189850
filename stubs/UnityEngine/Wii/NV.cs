// Stand-in for the Wii platform API: the console's NAND memory (NVDirectory, NVFile, NVSystem, NVBanner, AlignedBuffer) as real files in a folder, NVDirectory.home ($WII_NAND_HOME, else a temporary folder). Each request finishes before it returns (success and asyncResult set at once) and returns null for the scripts' yield; failures carry the console's error codes.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum Error
	{
		OK = 0, ACCESS = -1, ALLOC_FAILED = -2, BUSY = -3, CORRUPT = -4, ECC_CRIT = -5, EXISTS = -6, INVALID = -8, MAXBLOCKS = -9,
		MAXFD = -10, MAXFILES = -11, NOEXISTS = -12, NOTEMPTY = -13, OPENFD = -14, AUTHENTICATION = -15, MAXDEPTH = -16, UNKNOWN = -64,
	}

	public enum Access { Read = 1, ReadWrite = 3 }

	public enum SeekMode { Set = 0 }

	[Flags]
	public enum CheckResult
	{
		NOT_ENOUGH_BLOCKS_IN_HOME_DIR = 1, NOT_ENOUGH_NODES_IN_HOME_DIR = 2, NOT_ENOUGH_BLOCKS_IN_SYS_DIR = 4, NOT_ENOUGH_NODES_IN_SYS_DIR = 8,
	}

	// The part the NAND requests share.
	public abstract class NVRequest
	{
		public bool success;
		public Error asyncResult;

		protected object Do(Func<Error> request)
		{
			try { asyncResult = request(); }
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException) { asyncResult = Error.ACCESS; }
			success = asyncResult == Error.OK;
			return null;
		}
	}

	public class NVDirectory : NVRequest
	{
		static string mHome;
		static bool mTemporary;

		public static string home
		{
			get
			{
				if (mHome == null)
				{
					mHome = Environment.GetEnvironmentVariable("WII_NAND_HOME");
					mTemporary = string.IsNullOrEmpty(mHome);
					mHome = mTemporary ? Directory.CreateTempSubdirectory("wii-nand-").FullName : Directory.CreateDirectory(mHome).FullName;
					if (mTemporary) AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(mHome, true);
				}
				return mHome;
			}
		}

		public object ChangeCurrent(string path) { return Do(() => Directory.Exists(path) ? Error.OK : Error.NOEXISTS); }

		public object Create(string path, int permissions, int attributes)
		{
			return Do(() =>
			{
				if (Directory.Exists(path) || File.Exists(path)) return Error.EXISTS;
				Directory.CreateDirectory(path);
				return Error.OK;
			});
		}

		// A temporary memory is emptied; one named by $WII_NAND_HOME is kept.
		internal static void Reset()
		{
			if (mHome == null || !mTemporary) return;
			foreach (string file in Directory.GetFiles(mHome)) File.Delete(file);
			foreach (string dir in Directory.GetDirectories(mHome)) Directory.Delete(dir, true);
		}
	}

	public class NVFile : NVRequest
	{
		public uint length;
		FileStream mStream;

		public object Create(string path, int permissions, int attributes)
		{
			return Do(() =>
			{
				if (File.Exists(path) || Directory.Exists(path)) return Error.EXISTS;
				if (!Directory.Exists(Path.GetDirectoryName(path))) return Error.NOEXISTS;
				File.WriteAllBytes(path, new byte[0]);
				return Error.OK;
			});
		}

		public object Open(string path, Access access)
		{
			return Do(() =>
			{
				if (!File.Exists(path)) return Error.NOEXISTS;
				if (mStream != null) mStream.Dispose();
				mStream = new FileStream(path, FileMode.Open, access == Access.Read ? FileAccess.Read : FileAccess.ReadWrite);
				return Error.OK;
			});
		}

		public object Write(AlignedBuffer buffer, int size)
		{
			return Do(() =>
			{
				if (mStream == null) return Error.INVALID;
				if (!mStream.CanWrite) return Error.ACCESS;
				mStream.Write(buffer.mData, 0, size);
				return Error.OK;
			});
		}

		// Reads up to size bytes; a shorter file leaves the rest of the buffer as it was.
		public object Read(AlignedBuffer buffer, int size)
		{
			return Do(() =>
			{
				if (mStream == null) return Error.INVALID;
				mStream.ReadAtLeast(new Span<byte>(buffer.mData, 0, size), size, false);
				return Error.OK;
			});
		}

		public object Seek(int offset, SeekMode mode)
		{
			return Do(() =>
			{
				if (mStream == null) return Error.INVALID;
				mStream.Seek(offset, (SeekOrigin)mode);
				return Error.OK;
			});
		}

		public object GetLength()
		{
			return Do(() =>
			{
				if (mStream == null) return Error.INVALID;
				length = (uint)mStream.Length;
				return Error.OK;
			});
		}

		public object Close()
		{
			return Do(() =>
			{
				if (mStream == null) return Error.INVALID;
				mStream.Dispose();
				mStream = null;
				return Error.OK;
			});
		}
	}

	public class NVSystem : NVRequest
	{
		internal const int DefaultFreeBlocks = 16384, DefaultFreeNodes = 4096;
		// Stand-in only: the free 16 KB blocks and i-nodes the console reports; the host lowers them to fill the memory.
		public static int freeBlocks = DefaultFreeBlocks, freeNodes = DefaultFreeNodes;

		public uint availableBlocks, availableNodes, homeDirBlocks, homeDirNodes;
		public CheckResult checkResult;

		public object GetAvailableArea()
		{
			return Do(() =>
			{
				availableBlocks = (uint)freeBlocks;
				availableNodes = (uint)freeNodes;
				return Error.OK;
			});
		}

		// What the files and folders under home use.
		public object GetHomeDirUsage()
		{
			return Do(() =>
			{
				homeDirBlocks = homeDirNodes = 0;
				foreach (string entry in Directory.EnumerateFileSystemEntries(NVDirectory.home, "*", SearchOption.AllDirectories))
				{
					homeDirNodes++;
					if (File.Exists(entry)) homeDirBlocks += (uint)((new FileInfo(entry).Length + 16383) / 16384);
				}
				return Error.OK;
			});
		}

		public object Check(int blocks, int nodes)
		{
			return Do(() =>
			{
				checkResult = 0;
				if (blocks > freeBlocks) checkResult |= CheckResult.NOT_ENOUGH_BLOCKS_IN_SYS_DIR;
				if (nodes > freeNodes) checkResult |= CheckResult.NOT_ENOUGH_NODES_IN_SYS_DIR;
				return Error.OK;
			});
		}

		public bool TestCheckResult(CheckResult flag) { return (checkResult & flag) != 0; }

		public object Delete(string path)
		{
			return Do(() =>
			{
				if (File.Exists(path)) File.Delete(path);
				else if (Directory.Exists(path)) Directory.Delete(path, true);
				else return Error.NOEXISTS;
				return Error.OK;
			});
		}
	}

	// A banner file laid out as the console's: "WIBN", flags, icon speeds (2 bits each), UTF-16 title at 0x20 and subtitle at 0x60,
	// then the 192x64 banner image and a 48x48 image per icon, left blank here.
	public class NVBanner
	{
		public enum Speed { noIcon = 0, fast = 1 }

		readonly uint mFlags;
		readonly string mTitle, mSubtitle;
		readonly Speed[] mSpeeds = new Speed[8];

		public NVBanner(uint flags, string title, string subtitle)
		{
			mFlags = flags;
			mTitle = title;
			mSubtitle = subtitle;
		}

		public void SetBanner(Texture2D banner) { }
		public void SetIcon(uint index, Texture2D icon) { }
		public void SetIconSpeed(uint index, Speed speed) { mSpeeds[index] = speed; }

		public AlignedBuffer GetBuffer()
		{
			int icons = 0;
			ushort speeds = 0;
			for (; icons < 8 && mSpeeds[icons] != Speed.noIcon; icons++) speeds |= (ushort)((int)mSpeeds[icons] << (2 * icons));
			AlignedBuffer buffer = new AlignedBuffer(0xA0 + 0x6000 + icons * 0x1200, AlignedBuffer.Memory.MEM2, 32);
			byte[] data = buffer.mData;
			Encoding.ASCII.GetBytes("WIBN").CopyTo(data, 0);
			BinaryPrimitives.WriteUInt32BigEndian(new Span<byte>(data, 4, 4), mFlags);
			BinaryPrimitives.WriteUInt16BigEndian(new Span<byte>(data, 8, 2), speeds);
			Encoding.BigEndianUnicode.GetBytes(mTitle, 0, Math.Min(mTitle.Length, 31), data, 0x20);
			Encoding.BigEndianUnicode.GetBytes(mSubtitle, 0, Math.Min(mSubtitle.Length, 31), data, 0x60);
			return buffer;
		}
	}

	public class AlignedBuffer
	{
		public enum Memory { LowMEM1, MEM2 }

		internal readonly byte[] mData;

		public AlignedBuffer(int size, Memory memory, int alignment) { mData = new byte[size]; }

		public int length { get { return mData.Length; } }

		// Copying past either end throws.
		public void CopyFrom(byte[] source, int sourceIndex, int offset, int count) { Array.Copy(source, sourceIndex, mData, offset, count); }
		public void CopyTo(byte[] destination, int offset, int count) { Array.Copy(mData, offset, destination, 0, count); }
	}
}
