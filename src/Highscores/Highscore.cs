/*
 * Stores one gamer's win/loss record with a timestamp. It converts to and from a
 * semicolon-separated string through Encode/Decode, and to and from network packets through
 * Write/Read, in the same field order: ticks, name, wins, losses. Errors are logged with
 * HighscoreComponent.HostType and reported as false instead of being thrown. CompareTo orders
 * records for descending sorts. IsLocal is not part of either format.
 */
using System;
using Microsoft.Xna.Framework.Net;

namespace Highscores
{
    public class Highscore: IComparable<Highscore>
    {
        public DateTime When;
        public string Gamer;
        public int Wins;
        public int Loses;
        public bool IsLocal;

        public string Encode()
        {
            // For example, ticks 100, gamer "P1", 3 wins and 1 loss encode as "100;P1;3;1".
            return string.Format("{0};{1};{2};{3}", this.When.Ticks, this.Gamer, this.Wins,this.Loses);
        }

        public bool Decode(string str)
        {
            try
            {
                if (null == str)
                    return false;
                string[] arr = str.Split(';');
                // A bad number throws and is caught below, returning false, but When or Gamer may
                // already have been overwritten by then.
                if (arr.Length != 4)
                    return false;
                this.When = new DateTime(long.Parse(arr[0]));
                this.Gamer = arr[1];
                this.Wins = int.Parse(arr[2]);
                this.Loses = int.Parse(arr[3]);
                return true;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", HighscoreComponent.HostType, e.Message));
            }
            return false;
        }

        public bool Write(PacketWriter wr)
        {
            try
            {
                // Long names are shortened in place, so this object's Gamer is changed as well as
                // the packet.
                if (this.Gamer.Length > 32)
                    this.Gamer = this.Gamer.Substring(0, 32);
                wr.Write(this.When.Ticks);
                wr.Write(this.Gamer);
                wr.Write(this.Wins);
                wr.Write(this.Loses);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", HighscoreComponent.HostType, e.Message));
                return false;
            }
            return true;
        }

        public bool Read(PacketReader rd)
        {
            try
            {
                // Must read the fields in exactly the order Write sends them.
                this.When = new DateTime(rd.ReadInt64());
                this.Gamer = rd.ReadString();
                this.Wins = rd.ReadInt32();
                this.Loses = rd.ReadInt32();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0}: {1}", HighscoreComponent.HostType, e.Message));
                return false;
            }
            return true;
        }

        public int CompareTo(Highscore other)
        {
            // larger than, intended for descending sorting
            if (null == other)
                return -1;
            // Returning 1 when other has more wins sorts this after it. For example, this with 5
            // wins against other with 7 gives 1, so the 7-win record comes first.
            if (other.Wins > this.Wins)
                return 1;
            if (other.Wins < this.Wins)
                return -1;
            if (other.When > this.When)
                return 1;
            if (other.When < this.When)
                return -1;
            // The last tie-break reverses the name comparison, so equal wins and times sort by
            // name in descending order.
            return other.Gamer.CompareTo(this.Gamer);
        }
    };
}
