/*
 * A list of XMLNode used as a stack: Push appends and returns the new count, and Pop removes and
 * returns the last node.
 */
using System.Collections;

public class XMLNodeList : ArrayList
{
  public XMLNodeList()
  {

  }

  public XMLNode Pop()
  {
    XMLNode nod = (XMLNode) this[ Count - 1 ];

    Remove( nod );

    return nod;
  }

  public int Push( XMLNode item )
  {
    Add( item );
    return Count;
  }
}
