// Part of the stand-in for Android launching the app (see Program.cs): standard input, shared by the app's dialogs
// and the host. A reader thread takes the lines from the real standard input; the dialogs read them through
// Console.In; the host learns when the input has ended and every line has been read.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace AndroidHost
{
	internal class HostInput : TextReader
	{
		private readonly BlockingCollection<string> _lines = new BlockingCollection<string>();
		private readonly ManualResetEventSlim _ended = new ManualResetEventSlim();

		public HostInput(TextReader input)
		{
			var reader = new Thread(() =>
			{
				string line;
				while ((line = input.ReadLine()) != null)
				{
					_lines.Add(line);
				}
				_lines.CompleteAdding();
				SignalIfEnded();
			});
			reader.IsBackground = true;
			reader.Start();
		}

		// Set once the input has ended and all its lines have been read.
		public WaitHandle Ended
		{
			get { return _ended.WaitHandle; }
		}

		public override string ReadLine()
		{
			string line;
			var taken = _lines.TryTake(out line, Timeout.Infinite);
			SignalIfEnded();
			return taken ? line : null;
		}

		public override int Peek()
		{
			return -1;
		}

		private void SignalIfEnded()
		{
			if (_lines.IsCompleted)
			{
				_ended.Set();
			}
		}
	}
}
