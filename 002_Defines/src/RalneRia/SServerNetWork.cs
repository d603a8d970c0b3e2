/*
 * Console network type (REMOTE 0, LOCAL 1) and console type (APPLICATION 0, EDITOR 1).
 */
using System;
using System.Net.Sockets;
using UnityEngine;
using OcfVMInterface;

namespace RalneRia
{
	// Console network type
	public enum SConsoleNetworkType
	{
		REMOTE = 0,
		LOCAL = 1,
	}

	// Console type
	public enum SConsoleType
	{
		APPLICATION = 0,
		EDITOR = 1,
	}
}
