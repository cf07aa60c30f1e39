/*
 * Represents a parsed XML element as a hashtable whose values are strings, child nodes or node
 * lists, and walks '>'-separated paths through it. After a key that holds a list, the next token
 * must be a numeric index into that list.
 */
using System;
using System.Collections;

public class XMLNode : Hashtable
{
  public XMLNode()
  {

  }
  
  public XMLNodeList GetNodeList( string path )
  {
    return GetObject( path ) as XMLNodeList;
  }

  public XMLNode GetNode( string path )
  {
    return GetObject( path ) as XMLNode;
  }

  public string GetValue( string path )
  {
    return GetObject( path ) as string;
  }

  private object GetObject( string path )
  {
    // Any key whose value is not a list ends the walk and returns that value. "item>0>name" takes
    // list item, then its node 0, then returns that node's name. A path ending on a list or an
    // index returns the list or node.
    string[] tokens = path.Split( '>' );
    XMLNode nod = this;
    XMLNodeList nodeList = null;
    bool array = false;

		for ( int ii = 0; ii < tokens.Length; ++ii )
		{
			object obj;

      if ( array )
      {
        nod = (XMLNode) nodeList[ int.Parse( tokens[ ii ] ) ];
        obj = nod;
        array = false;
      }
      else
      {
        obj = nod[ tokens[ ii ] ];
        if ( obj is ArrayList )
        {
          nodeList = (XMLNodeList) obj;
          array = true;
        }
        else
        {
          return obj;
        }
      }
    }

    if ( array )
      return nodeList;
    else
      return nod;
  }
}
