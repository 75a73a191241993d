/*
 * Four permission-check events; three carry CheckEventArgs, while OnFailed carries ErrorEventArgs.
 */
using System;
using UnityEngine;

interface IPermissionCheckListener {
    event EventHandler<CheckEventArgs> OnExplain;
    event EventHandler<CheckEventArgs> OnNonExplain;
    event EventHandler<CheckEventArgs> OnAlready;
    event EventHandler<ErrorEventArgs> OnFailed;
}
