/*
 * One stage goal: an action kind, a target amount, and whether it is done.
 */
using System;

[Serializable]
public class Mission
{
    public Act Act;
    public int Amount;
    public bool Complete;
}
