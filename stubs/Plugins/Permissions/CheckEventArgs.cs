// Stand-in for the Android permission plug-in's event arguments (a permission check's outcome).
using System;

public class CheckEventArgs : EventArgs
{
}
