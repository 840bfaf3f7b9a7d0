// Stand-in for Opt.exe, SpaceTime's room optimizer (an outside program whose source is not here).
// Opt.exe <in.stp> <out.stp> [a3 a4 steps time startGran durGran accEventScore minUnlockGains movingPenalty minScore minEventGain serviceScore]
// It keeps each event's current assignment; with steps > 0 it also places each unassigned event in the first room
// that is free for the event's duration, else on "grass". An event scores 1 in a room and the minimum, -5, on grass
// (its assignedValue); obj = placed events - events left on grass.
// It writes <optimization><scenario obj="..."><node id="EVENT"><edge type="assignTo" to="ROOM">... after an XML declaration.
// When it searches (steps > 0) it then takes its time budget, as the real optimizer does, having written its result;
// the server's stopOptimizer ends it early by killing its process, so it needs no mailslot.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;

namespace Opt
{
	public class Optimizer
	{
		static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.WriteLine("Usage: Opt <in.stp> <out.stp> [a3 a4 steps time ...]");
				return 1;
			}
			int steps = args.Length > 4 ? (int)double.Parse(args[4], CultureInfo.InvariantCulture) : 0;
			double time = args.Length > 5 ? double.Parse(args[5], CultureInfo.InvariantCulture) : 0;
			XmlDocument world = new XmlDocument();
			world.XmlResolver = null;
			world.Load(args[0]);

			Hashtable parents = new Hashtable();
			foreach (XmlElement node in world.SelectNodes("//node"))
			{
				XmlElement isA = (XmlElement)node.SelectSingleNode("edge[@type='isA']");
				if (isA != null)
					parents[node.GetAttribute("id")] = isA.GetAttribute("to");
			}
			ArrayList rooms = Leaves(world, parents, "room");
			ArrayList events = Leaves(world, parents, "request");
			long scenarioStart = (long)Value(world, parents, "room", "start", 0);
			long scenarioEnd = scenarioStart + (long)Value(world, parents, "room", "duration", 86400);

			Hashtable bookings = new Hashtable();	// room -> ArrayList of long[] { start, end }
			ArrayList unassigned = new ArrayList();
			StringWriter nodes = new StringWriter();
			int placed = 0, onGrass = 0;
			foreach (string id in events)
			{
				XmlElement edge = (XmlElement)world.SelectSingleNode("//node[@id='" + id + "']/edge[@type='assignTo' or @type='fixTo']");
				if (edge == null || edge.GetAttribute("to") == "grass")
				{
					unassigned.Add(id);
					continue;
				}
				long start = (long)EdgeValue(edge, "Start", scenarioStart);
				long duration = (long)EdgeValue(edge, "Duration", Value(world, parents, id, "duration", 3600));
				Book(bookings, edge.GetAttribute("to"), start, start + duration);
				nodes.Write(Assignment(id, edge.GetAttribute("type"), edge.GetAttribute("to"), start, duration, 1));
				placed++;
			}
			foreach (string id in unassigned)
			{
				long duration = (long)Value(world, parents, id, "duration", 3600);
				string room = "grass";
				long start = scenarioStart;
				if (steps > 0)
				{
					foreach (string candidate in rooms)
					{
						start = FirstFree(bookings, candidate, scenarioStart, duration);
						if (start + duration <= scenarioEnd)
						{
							room = candidate;
							break;
						}
					}
				}
				if (room == "grass")
				{
					start = scenarioStart;
					onGrass++;
				}
				else
				{
					Book(bookings, room, start, start + duration);
					placed++;
				}
				nodes.Write(Assignment(id, "assignTo", room, start, duration, room == "grass" ? -5 : 1));
			}
			File.WriteAllText(args[1], "<?xml version=\"1.0\"?>\n<optimization><scenario obj=\"" + (placed - onGrass) + "\">"
				+ nodes.ToString() + "</scenario></optimization>\n");
			if (steps > 0)
				Thread.Sleep((int)(time * 1000));
			return 0;
		}

		static string Assignment(string id, string type, string room, long start, long duration, double value)
		{
			return "<node id=\"" + id + "\"><edge type=\"" + type + "\" to=\"" + room + "\"><ep type=\"assignedStart\">" + start
				+ "</ep><ep type=\"assignedDuration\">" + duration + "</ep><ep type=\"assignedValue\">" + value + "</ep></edge></node>";
		}

		// the leaf nodes below ancestor along isA edges
		static ArrayList Leaves(XmlDocument world, Hashtable parents, string ancestor)
		{
			ArrayList leaves = new ArrayList();
			foreach (XmlElement node in world.SelectNodes("//node"))
			{
				string id = node.GetAttribute("id");
				if (parents.ContainsValue(id))
					continue;
				for (string up = (string)parents[id]; up != null; up = (string)parents[up])
				{
					if (up == ancestor)
					{
						leaves.Add(id);
						break;
					}
				}
			}
			return leaves;
		}

		// a plain numeric property of the node or of its nearest ancestor that has one
		static double Value(XmlDocument world, Hashtable parents, string id, string property, double otherwise)
		{
			for (string at = id; at != null; at = (string)parents[at])
			{
				XmlNode p = world.SelectSingleNode("//node[@id='" + at + "']/p[@type='" + property + "']");
				double value;
				if (p != null && double.TryParse(p.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
					return value;
			}
			return otherwise;
		}

		static double EdgeValue(XmlElement edge, string what, double otherwise)
		{
			XmlNode ep = edge.SelectSingleNode("ep[@type='assigned" + what + "' or @type='fixed" + what + "']");
			return ep == null ? otherwise : double.Parse(ep.InnerText, CultureInfo.InvariantCulture);
		}

		static void Book(Hashtable bookings, string room, long start, long end)
		{
			if (bookings[room] == null)
				bookings[room] = new ArrayList();
			((ArrayList)bookings[room]).Add(new long[] { start, end });
		}

		// the earliest start from 'from' at which the room is free for 'duration'
		static long FirstFree(Hashtable bookings, string room, long from, long duration)
		{
			long start = from;
			bool moved = true;
			while (moved && bookings[room] != null)
			{
				moved = false;
				foreach (long[] booking in (ArrayList)bookings[room])
				{
					if (start < booking[1] && booking[0] < start + duration)
					{
						start = booking[1];
						moved = true;
					}
				}
			}
			return start;
		}
	}
}
