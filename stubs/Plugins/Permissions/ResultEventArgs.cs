// Stand-in for the Android permission plug-in's event arguments (a permission request's result).
using System;

public class ResultEventArgs : EventArgs
{
}
