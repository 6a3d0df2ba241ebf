/*
 * Lets an implementer expose an event whose handlers take no arguments.
 */
using System;

public interface IOnDestroyAction
{
    event Action OnDestroyAction;
}
