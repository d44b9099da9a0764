// Stand-in: the managed C++ runtime types that Module1 uses (module start progress, the language support object,
// the module's load exceptions and the unload handler list), written from Module1's calls, plus the handle
// holder gcroot and the native startup state.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>A managed handle held in native memory: its first 8 bytes are a GCHandle.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct gcroot
{
}

internal enum __scrt_native_startup_state
{
	uninitialized,
	initializing,
	initialized
}

namespace CrtImplementationDetails
{
	internal enum Progress
	{
		NotStarted,
		Started,
		Finished
	}

	/// <summary>The module start's state: a handle (gcroot) to the message that a failure reports.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct LanguageSupport
	{
	}

	/// <summary>A type of this module, through which the module's handle is found.</summary>
	internal sealed class ThisModule
	{
	}

	internal class ModuleLoadException : Exception
	{
		internal ModuleLoadException(string message)
			: base(message)
		{
		}

		internal ModuleLoadException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}

	internal sealed class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
			: base(message, innerException)
		{
			NestedException = nestedException;
		}

		internal Exception NestedException { get; }
	}

	/// <summary>Runs the registered handlers, last first, when the domain unloads or the process exits.</summary>
	internal sealed class ModuleUninitializer
	{
		internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

		private readonly Stack<EventHandler> handlers = new Stack<EventHandler>();

		private ModuleUninitializer()
		{
			AppDomain.CurrentDomain.DomainUnload += Uninitialize;
			AppDomain.CurrentDomain.ProcessExit += Uninitialize;
		}

		internal void AddHandler(EventHandler handler)
		{
			lock (handlers)
			{
				handlers.Push(handler);
			}
		}

		private void Uninitialize(object sender, EventArgs e)
		{
			lock (handlers)
			{
				while (handlers.Count > 0)
				{
					handlers.Pop()(sender, e);
				}
			}
		}
	}
}
