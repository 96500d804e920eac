using System;
using System.IO.MemoryMappedFiles;
using System.Threading;
using EvneVik.WebView.Args;
using EvneVik.WebView.Jce;

namespace EvneVik.WebView.MemoryMappedFiles
{
	/// <summary>
	/// 离屏画面共享内存写入端 (the web host's end). One frame at a time: its length (4 bytes) and
	/// its JCE bytes; "_Written" tells the reader a frame is there, "_Read" that it was taken.
	/// Named shared memory and events are Windows objects.
	/// </summary>
	public class MemoryMappedFileClient
	{
		/// <summary>
		/// How long a frame waits for the reader to take the one before it.
		/// </summary>
		private const int ReadWaitTimeout = 100;

		private readonly string _name;

		private readonly long _capacity;

		private MemoryMappedFile _memoryMappedFile;

		private MemoryMappedViewAccessor _accessor;

		private EventWaitHandle _writtenEvent;

		private EventWaitHandle _readEvent;

		private long _paintIndex;

		public MemoryMappedFileClient(string name, long capacity)
		{
			_name = name;
			_capacity = capacity;
		}

		public void Start()
		{
			_memoryMappedFile = MemoryMappedFile.CreateOrOpen(_name, _capacity);
			_accessor = _memoryMappedFile.CreateViewAccessor();
			_writtenEvent = new EventWaitHandle(false, EventResetMode.AutoReset, _name + "_Written");
			_readEvent = new EventWaitHandle(true, EventResetMode.AutoReset, _name + "_Read");
		}

		/// <summary>
		/// 写入一帧; the frame gets the next paint index
		/// </summary>
		public bool Send(PaintBitUpdatedArgs args)
		{
			if (null == _accessor) return false;

			args.PaintIndex = Interlocked.Increment(ref _paintIndex);
			var data = JceSerializer.ToBytes(args);
			if (data.Length + 4 > _capacity)
			{
				Logging.Error($"Frame Too Large For Shared Memory! size=>{data.Length}, capacity=>{_capacity}");
				return false;
			}

			_readEvent.WaitOne(ReadWaitTimeout);
			_accessor.Write(0, data.Length);
			_accessor.WriteArray(4, data, 0, data.Length);
			_writtenEvent.Set();

			return true;
		}

		public void Stop()
		{
			_accessor?.Dispose();
			_accessor = null;
			_memoryMappedFile?.Dispose();
			_writtenEvent?.Dispose();
			_readEvent?.Dispose();
		}
	}
}
