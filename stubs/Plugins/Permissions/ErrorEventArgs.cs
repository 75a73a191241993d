// Stand-in for the Android permission plug-in's event arguments (a failed permission check).
using System;

public class ErrorEventArgs : EventArgs
{
}
