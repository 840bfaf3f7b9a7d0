using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace SpaceTimeMain
{
    /// <summary>
    /// Copies p properties down isA edges and marks every copy inherited="true". All state is
    /// static and shared, so calls must not overlap.
    /// </summary>
    class Inheriter
    {
        static private Hashtable parentNodes = new Hashtable();
        static private Hashtable props = new Hashtable();
        static private bool debugging = false;
        static private XmlDocument xmlInDoc;

        /// <summary>
        /// "a.xml" becomes "a_out.xml", and every ".xml" in the path is replaced. A name without
        /// ".xml" gets "_out" appended.
        /// </summary>
        public static String getOutfile( String infile )
        {
            if ( infile.IndexOf( ".xml" ) >= 0 )
                return infile.Replace( ".xml", "_out.xml" );
            else
                return infile + "_out";
        }
        /// <summary>
        /// The debugging parameter affects only this method's output; the static field read by the
        /// Inherit overloads stays separate.
        /// </summary>
        public static void doInheritance( String inFile, bool debugging, String outFile )
        {
            props.Clear();
            parentNodes.Clear();

            if ( debugging )
                Console.Write( "we got <" + inFile + "> from the command line\n" );
            if ( !File.Exists( inFile ) )
            {
                Console.Write( "File <" + inFile + "> appears to not exist...\n" );
                // Falls back to worldstate.xml in the working directory.
                if ( !File.Exists( "worldstate.xml" ) )
                {
                    Console.Write( "*****\nNeither <" + inFile + "< nor <worldstate.xml> was found!\n*****\n" );
                    return;
                }
                else
                    inFile = "worldstate.xml";
            }

            // First we load and prepare the file using the streamreader
            xmlInDoc = new XmlDocument();
            StreamReader streamIn = new StreamReader( inFile );
            String fileContent = streamIn.ReadToEnd();
            // This runs on raw text, so every "=True", including in text content, is lowercased
            // before parsing.
            fileContent = fileContent.Replace( "=True", "=true" );

            // Next we tell the xmlInDoc object that there is a document of interest to load into it.
            xmlInDoc.LoadXml( fileContent );

            // Now we actually use the inherit function to handle inheritance in the world state.
            xmlInDoc = Inherit( xmlInDoc );

            // Finally, we open the output file and write the Document back to xml (which will write the inherited worldstate)
            StreamWriter streamOut = new StreamWriter( outFile );
            xmlInDoc.Save( streamOut );
            streamOut.Close();
        }

        /// <summary>
        /// Returns a deep copy of child plus each parent property whose type child lacks; neither
        /// argument changes. The marker attribute comes from the shared document, so child must
        /// belong to it or SetNamedItem throws.
        /// </summary>
        public static XmlNode Inherit( XmlNode child, XmlNode parent )
        {
            // Here we just print out the fact that we're doing node-to-node inheritance and
            // the nodes we're trying to inherit between
            if ( debugging )
            {
                Console.WriteLine( " IN NODE-TO-NODE INHERITANCE" );
                Console.WriteLine( " CHILD: " + child.OuterXml );
                Console.WriteLine( " PARENT: " + parent.OuterXml );
            }
            // We make a clone of the child node (note, we have to box out to get passed the EdgeNodes, they're PoS)
            XmlNode retNode = child.CloneNode( true );
            // Copies go before the first edge. With no edge, InsertBefore gets null and appends at
            // the end.
            XmlNode firstEdgeNode = retNode.SelectNodes( "edge" ).Item( 0 );

            // We create a Hashtable that we use to make sure we don't overwrite "Higher" properties
            Hashtable childProperties = new Hashtable();
            childProperties.Clear();

            // First we find all "p" Nodes that are in the "child" XmlNode
            XmlNodeList foundChildProps = child.SelectNodes( "p" );
            foreach ( XmlNode child2 in foundChildProps )
            {
                // If this is a "p".  Continue
                if ( debugging )
                    Console.Write( "     --> property: " + child2.Name );
                if ( child2.Name == "p" )
                {
                    // Add the type from the found "p" node to the childProperties Hashtable
                    if ( debugging )
                        Console.Write( "       (Adding " + child2.Attributes[ "type" ].Value + " to props hashtable)\n" );
                    // Only the presence of a type matters, so a later property of the same type
                    // just replaces the entry.
                    childProperties[ child2.Attributes[ "type" ].Value ] = child2;
                }
            }
            // Grab all the "p" nodes from the "parent" XmlNode
            XmlNodeList foundParentProps = parent.SelectNodes( "p" );
            foreach ( XmlNode parentProp in foundParentProps )
            {
                // First we make sure that the type is NOT in our childProperties Hashtable
                if ( childProperties[ parentProp.Attributes[ "type" ].Value ] == null )
                {
                    // If we didn't find the property in our Hashtable, we print out some debug information and insert the
                    // Cloned node BEFORE the first EdgeNode that we found it the child.
                    if ( debugging )
                        Console.Write( "        --> PARENT property: " + parentProp.Name + ", type: " + parentProp.Attributes[ "type" ].Value + "\n" );
                    XmlNode insertedNode = retNode.InsertBefore( parentProp.CloneNode( true ), firstEdgeNode );

                    //-- we set the attribute so we know it was inherited as we save the file later on...
                    XmlAttribute itemInh = xmlInDoc.CreateAttribute( "inherited" );
                    itemInh.Value = "true";
                    insertedNode.Attributes.SetNamedItem( itemInh );

                    // and print some more debug output
                    if ( debugging )
                        Console.Write( insertedNode.InnerText + "\n" );
                }
                else
                {
                    // If we DID find the property in our Hashtable, we print out some debug information and don't do anything
                    if ( debugging )
                        Console.Write( "        --> PARENT property (NOT USED): " + parentProp.Name + ", type: " + parentProp.Attributes[ "type" ].Value + "\n" );
                }
            }
            if ( debugging )
                Console.WriteLine( " RESULT: " + retNode.OuterXml );
            return retNode;
        }

        /// <summary>
        /// Reuses the shared static document, discarding what it held.
        /// </summary>
        public static String Inherit( String xmlString )
        {
            if ( xmlInDoc == null ) xmlInDoc = new XmlDocument();
            xmlInDoc.LoadXml( xmlString );
            xmlInDoc = Inherit( xmlInDoc );
            return xmlInDoc.OuterXml;
        }
        /// <summary>
        /// This is one pass in document order, and a parent is found only if processed earlier, so
        /// it must precede its children. Since that parent already holds its own inherited
        /// properties, these pass down several levels. Duplicate node ids make the final Add throw.
        /// </summary>
        public static XmlDocument Inherit( XmlDocument xmlDoc )
        {
            parentNodes.Clear();
            // First we go through the document and grab the "scenario" node
            XmlNodeList rootChildren = xmlDoc.ChildNodes;
            XmlNode exploreNode = null;
            foreach ( XmlNode child in rootChildren )
                if ( child.Name == "scenario" )
                    exploreNode = child;

            // If we didn't find the scenario node, we print a message and return
            if ( exploreNode == null )
            {
                Console.Write( "*****\nNo scenario node could be found!\n*****\n" );
                return xmlDoc;
            }

            // Once we have the scenario node, we grab all the "nodes" inside the scenario
            XmlNodeList endChildren = exploreNode.ChildNodes;
            foreach ( XmlNode child in endChildren )
            {
                // We're only interested in nodes at this point.
                if ( child.Name == "node" )
                {
                    // First we echo the node id to the screen so we know which one we're working on
                    if ( debugging )
                        Console.Write( " ---  id: " + child.Attributes[ "id" ].Value + "\n" );
                    String roomName = "";
                    // roomName feeds only debug output. The id must contain "oom" after its first
                    // character.
                    if ( child.Attributes[ "id" ].Value.IndexOf( "oom" ) > 0 )
                        roomName = child.Attributes[ "id" ].Value;
                    // Now we get all the children of the child node who are property nodes
                    XmlNodeList curChildren = child.SelectNodes( "p" );
                    // Add them properties to the Hashtable (of this iteration)
                    props.Clear();
                    foreach ( XmlNode child2 in curChildren )
                    {
                        // Start to echo to the screen the properties found
                        if ( debugging )
                            Console.Write( "     --> property: " + child2.Name );

                        // The property node type is inserted into the property hashtable with the type as the key
                        if ( child2.Name == "p" )
                        {
                            if ( debugging )
                                Console.Write( "       (Adding " + child2.Attributes[ "type" ].Value + " to props hashtable)\n" );
                            // When a node has several properties of one type, the first is kept.
                            if ( !props.ContainsKey( child2.Attributes[ "type" ].Value ) )
                                props.Add( child2.Attributes[ "type" ].Value, child2 );
                        }
                    }

                    // Grab all the EdgeNodes that are children of the child node.
                    curChildren = child.SelectNodes( "edge" );
                    // Only edges with a "to" attribute and either no type or exactly "isA"
                    // (case-sensitive here) lead to inheritance.
                    foreach ( XmlNode child2 in curChildren )
                    {
                        // Print out the edges being found for debugging purposes. 
                        if ( debugging )
                            Console.Write( "     --> property: " + child2.Name );
                        if ( debugging )
                            if ( child2.Attributes[ "type" ] != null )
                                Console.Write( ", type: " + child2.Attributes[ "type" ].Value );
                        if ( debugging )
                            Console.Write( "\n" );

                        // First we find out if this an edge node, and make sure it has a "to" element
                        if ( child2.Name == "edge" && child2.Attributes[ "to" ] != null )
                        {
                            // The other elements are "from" and "type".  if we don't have type, assume it's an "isA"
                            if ( child2.Attributes[ "type" ] == null || child2.Attributes[ "type" ].Value == "isA" )
                            {
                                // Then we grab the nodes from our "hashtables" that we've preloaded and see if we have a match
                                XmlNode parent = ( XmlNode ) parentNodes[ child2.Attributes[ "to" ].Value ];
                                // If we have a parent node, start the inheritance
                                if ( parent != null )
                                {
                                    if ( debugging )
                                        Console.Write( "inheriting from " + child2.Attributes[ "to" ].Value + "\n" );

                                    // Grab all of the parent nodes child nodes, but we're only interested
                                    // in the property nodes in this parent node
                                    XmlNodeList parentChildren = parent.ChildNodes;
                                    foreach ( XmlNode parentChild2 in parentChildren )
                                    {
                                        // Find out if this is a property node
                                        if ( parentChild2.Name == "p" )
                                        {
                                            // Check to see if our child node (Hopefully "higher up") has property
                                            // values that match the "parents" value.  If it doens't have
                                            // the parentChild property, we clone it 
                                            // and put it into the child node (XML) that we're checking on
                                            if ( props[ parentChild2.Attributes[ "type" ].Value ] == null )
                                            {
                                                // Prepare to echo out some information to the screen
                                                // then do the inheritance
                                                if ( debugging )
                                                    Console.Write( "        --> PARENT property: " + parentChild2.Name + ", type: " + parentChild2.Attributes[ "type" ].Value + "\n" );
                                                // The copy is placed before the edge naming this
                                                // parent.
                                                XmlNode insertedNode = child.InsertBefore( parentChild2.CloneNode( true ), child2 );
                                                // Recording the copy means that with several isA
                                                // edges, the earliest edge's parent wins for any
                                                // shared type.
                                                props[ parentChild2.Attributes[ "type" ].Value ] = insertedNode;

                                                //-- we set the attribute so we know it was inherited as we save the file later on...
                                                XmlAttribute itemInh = xmlDoc.CreateAttribute( "inherited" );
                                                itemInh.Value = "true";
                                                insertedNode.Attributes.SetNamedItem( itemInh );

                                                // and print some more debug output
                                                if ( debugging )
                                                    Console.Write( insertedNode.InnerText + "\n" );
                                            }
                                            else
                                                // Otherwise, just continue -- DOESN'T OVERWRITE
                                                if ( debugging )
                                                    Console.Write( "        --> PARENT property (NOT USED): " + parentChild2.Name + ", type: " + parentChild2.Attributes[ "type" ].Value + "\n" );
                                        }
                                    }

                                }
                            }
                        }

                        // Print out the Room name of the child if we find it.
                        if ( roomName != "" )
                            if ( debugging )
                                Console.Write( "Room: " + roomName + "\n" );

                    }

                    // Now we add this node to our node hashtable
                    if ( debugging )
                        Console.Write( "Now adding the node\n" + child.InnerXml + "\n" );
                    // The node is added only after its own inheritance, so later nodes receive
                    // both its own and its inherited properties.
                    parentNodes.Add( child.Attributes[ "id" ].Value, child );
                    if ( debugging )
                        Console.Write( "Retrieving to test:\n" + ( ( XmlNode ) parentNodes[ child.Attributes[ "id" ].Value ] ).InnerXml + "\n" );
                }
            }
            // At the end we return an adjusted xmlNode
            return xmlDoc;
        }
    }
}
