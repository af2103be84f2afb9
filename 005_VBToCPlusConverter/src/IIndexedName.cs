/*
 * Contract for objects exposing a read-only integer index and a name.
 */
using System;

internal interface IIndexedName
{
	int Index {get;}
	string Name {get;}
}
