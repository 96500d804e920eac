/*
 * Reads the frames the web host puts in named shared memory and raises OnPaintBitUpdated for each
 * one. Start and Stop only set a flag. The thread opens the memory and both events itself, and it
 * disposes them when it leaves its loop.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Threading;
using EvneVik.WebView.Args;
using EvneVik.WebView.Jce;

namespace EvneVik.WebView.MemoryMappedFiles
{
	/// <summary>
	/// 离屏画面共享内存读取端 (the main process's end of MemoryMappedFileClient): a background
	/// thread raises OnPaintBitUpdated for each frame the web host writes.
	/// </summary>
	public class MemoryMappedFileServer
	{
		/// <summary>
		/// Milliseconds each wait lasts before _running is checked again, so Stop is noticed
		/// without a frame arriving.
		/// </summary>
		private const int WaitInterval = 200;

		private readonly string _name;

		private readonly long _capacity;

		private volatile bool _running;

		public event EventHandler<PaintBitUpdatedArgs> OnPaintBitUpdated;

		public MemoryMappedFileServer(string name, long capacity)
		{
			_name = name;
			_capacity = capacity;
		}

		public void Start()
		{
			_running = true;
			var thread = new Thread(Run) { IsBackground = true };
			thread.Start();
		}

		public void Stop()
		{
			_running = false;
		}

		private void Run()
		{
			try
			{
				using (var memoryMappedFile = MemoryMappedFile.CreateOrOpen(_name, _capacity))
				using (var accessor = memoryMappedFile.CreateViewAccessor())
				using (var writtenEvent = new EventWaitHandle(false, EventResetMode.AutoReset, _name + "_Written"))
				using (var readEvent = new EventWaitHandle(true, EventResetMode.AutoReset, _name + "_Read"))
				{
					while (_running)
					{
						if (!writtenEvent.WaitOne(WaitInterval)) continue;

						var data = new byte[accessor.ReadInt32(0)];
						accessor.ReadArray(4, data, 0, data.Length);
						// Frees the writer as soon as the bytes are copied out, so the next frame
						// can be written while this one is decoded.
						readEvent.Set();

						var args = JceSerializer.FromBytes<PaintBitUpdatedArgs>(data);
						// Handlers run on this background thread, not on the thread that called
						// Start.
						if (null != args) OnPaintBitUpdated?.Invoke(this, args);
					}
				}
			}
			catch (Exception e)
			{
				Logging.Exception($"Read Shared Memory Failed! name=>{_name}, exception=>{e}");
			}
		}
	}
}
