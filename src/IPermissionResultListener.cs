/*
 * Declares OnResult, one event delivering ResultEventArgs to subscribers.
 */
using System;
using UnityEngine;

interface IPermissionResultListener {
	event EventHandler<ResultEventArgs> OnResult;
}
