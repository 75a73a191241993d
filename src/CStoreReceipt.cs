/*
 * Serializable class holding the signature string of a store receipt.
 */
using System;

[Serializable]
public class CStoreReceipt{
    public string signature;
}
