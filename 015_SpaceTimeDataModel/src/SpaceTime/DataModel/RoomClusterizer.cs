/*
 * Restructures the room hierarchy: under each direct child of the "room" node, sibling rooms whose
 * chosen properties have identical values are moved beneath a new intermediate node. Each room
 * becomes a FeatureVector of a min and a max per property, Clusterizer groups zero-distance
 * vectors, and every group of two or more gets its own node. IsAlreadyClustered reports whether
 * that extra level already exists.
 */
using System;
using System.Collections;

namespace SpaceTime.DataModel {

  public class RoomClusterizer
  {
    private static readonly string XMLATTRVAL_ISA = "isA";

    private SpaceTimeDataAdapter _dAdapter;
    private string[] _properties;

    public RoomClusterizer(SpaceTimeDataAdapter dAdapter, string properties)
    {
      _properties = properties.Split(';');
      _dAdapter = dAdapter;
    }
    
    public bool IsAlreadyClustered()
    {
      SpaceTimeNode roomNode = _dAdapter.GetNodeById("room");
      for(int i = 0; i < roomNode.GetChildrenCount(); i++){
	SpaceTimeNode childRoom = roomNode.GetChild(i);
	for(int j = 0; j < childRoom.GetChildrenCount(); j++){
	  SpaceTimeNode leafRoom = childRoom.GetChild(j);
	  // A grandchild of "room" that has children of its own means a cluster level is present.
	  if(leafRoom.GetChildrenCount() != 0){
	    return true;
	  }
	}
      }
      return false;
    }
    
    public void ClusterRooms()
    {
      SpaceTimeNode roomNode = _dAdapter.GetNodeById("room");

      for(int i = 0; i < roomNode.GetChildrenCount(); i++){
	SpaceTimeNode room = roomNode.GetChild(i);
	string namePrefix = room.Name;
	// Children are copied into a list first because CreateRoomCluster removes them from the parent
	// during clustering.
	ArrayList rooms = new ArrayList();
	for (int j = 0; j < room.GetChildrenCount(); j++){
	  rooms.Add(room.GetChild(j));
	}
	this.ClusterRooms(rooms, namePrefix, room);
      }
    }
    
    private void ClusterRooms(ArrayList rooms, string namePrefix, SpaceTimeNode parentNode)
    {
      ArrayList femList = PrepareForClustering(rooms);
      ArrayList clusters = Clusterizer.Cluster(femList);
      int clusterCount = 0;
      
      for(int i = 0; i < clusters.Count; i++){
	ArrayList cluster = (ArrayList)clusters[i];
	if(cluster.Count > 1) {
	  // Only multi-member groups are numbered; for example, category "lecture" gives
	  // lectureCluster0, lectureCluster1, and singleton rooms stay where they are.
	  string name = namePrefix + "Cluster" + clusterCount;
	  CreateRoomCluster(cluster, name, parentNode);
	  clusterCount++;
	}
      }
    }

    private void CreateRoomCluster(ArrayList cluster, 
				   string name, SpaceTimeNode parentNode)
    {
      SpaceTimeNode clusRoom = new SpaceTimeNodeImpl(_dAdapter, name);
      clusRoom.ParentEdge = new SpaceTimeEdgeImpl(parentNode.Name, XMLATTRVAL_ISA);
      
      for(int i = 0; i < cluster.Count; i++){
	SpaceTimeNode room = (SpaceTimeNode) ((ClusterElement)cluster[i]).GetObject();
	// Each member's isA edge is redirected to the new node before the member is moved from the
	// parent to that node.
	room.ParentEdge = new SpaceTimeEdgeImpl(name, XMLATTRVAL_ISA);
	clusRoom.AddChild(room);
	((SpaceTimeNodeImpl)parentNode).RemoveChild(room.Name);
      }
      parentNode.AddChild(clusRoom);
    }
    
    private ArrayList PrepareForClustering(ArrayList rooms)
    {
      ArrayList femList = new ArrayList();
      for(int i = 0; i < rooms.Count; i++){
	ClusterElement fem = new ClusterElement(rooms[i],
						GetFeatures((SpaceTimeNode)rooms[i]));
	femList.Add(fem);
      }
      return femList;
    }
    
    private FeatureVector GetFeatures(SpaceTimeNode room)
    {
      ArrayList featureVals = new ArrayList();
      
      for(int i = 0; i < _properties.Length; i++) {
	
	// A missing property, or one of another stored type, yields the -10000 pair, so rooms lacking
	// a property still match each other.
	double min = -10000.0;
	double max = -10000.0;
	
	SpaceTimeProperty prop = (SpaceTimeProperty)room.GetProperty(_properties[i] );
	if(prop != null) {
	  switch(prop.StoredDataType) 
	    {
	    case SpaceTimePropertyImpl.STOREDDATA_INT :
	      min = (double)prop.IntValue;
	      max = (double)prop.IntValue;
	      break;
	      
	    case SpaceTimePropertyImpl.STOREDDATA_MONEY :
	      min = (double)prop.MoneyValue;
	      max = (double)prop.MoneyValue;
	      break;
	      
	    // An uncertain value contributes its range, so two rooms match only with equal minimum and
	    // maximum.
	    case SpaceTimePropertyImpl.STOREDDATA_PUD :
	      min = prop.GetUncertaintyData().GetMin();
	      max = prop.GetUncertaintyData().GetMax();
	      break;
	    }
	}
	featureVals.Add(min);
	featureVals.Add(max);
      }
      return new FeatureVector(featureVals);
    }
  }
}
