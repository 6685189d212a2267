/*
 * Shows short text messages that slide into a stack near the top left of the screen and fade out,
 * and writes each added message to Trace. The message list, font, sprite batch and text scale are
 * static, so the constructor must run before any static AddMessage or Reset call, and all messages
 * share one font and batch. Update moves and fades every message and drops the spent ones. Draw
 * then renders them through the shared SpriteBatch, which has to be between Begin and End.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Diagnostics;

namespace Avatar_Jetpack
{
    //This class manages on screen messages.
    public class MessageSystem
    {
        class Message
        {

            public static SpriteFont Font;
            public static SpriteBatch sprite;
            public static float Scale;
            public string Text;
            public Vector2 Position;
            public Color TextColor;

            /// <summary>
            /// Color and Vector2 are structs, so the message keeps its own copies, and moving it
            /// leaves UpperLeftPosition unchanged.
            /// </summary>
            public Message(ref string text, ref Color color, ref Vector2 startPosition)
            {

                Text = text;
                TextColor = color;
                Position = startPosition;
            }


            #region Update and Draw
            public void Update(Vector2 DesiredPosition)
            {

                // Each call covers a tenth of the remaining distance; going from y 100 toward 160,
                // the first step lands at 106.
                Position = Vector2.Lerp(Position, DesiredPosition, 0.1f);

            }

            public void Draw()
            {

                sprite.DrawString(Font, Text, Position, TextColor, 0, Vector2.Zero, Scale, SpriteEffects.None, 0);

            }

            #endregion
        }



        static List<Message> Messages;
        static Vector2 UpperLeftPosition;

        static Color DefaultColor;
        float MessageYOffset = 60;
        int MessageTime;
        int MaxMessages;
        int MessageCount;

        public static Color WoodColor = new Color(172, 115, 68);

        public MessageSystem(SpriteFont Font, SpriteBatch spriteBatch)
        {

            Message.Font = Font;
            Message.sprite = spriteBatch;
            Message.Scale = 0.65f;
            Messages = new List<Message>();
            UpperLeftPosition = new Vector2(100, 100);
            DefaultColor = Color.White;
            MaxMessages = 6;
        }

        public static void Reset()
        {
            Messages.Clear();
        }

        #region Update and Draw

        public void Update()
        {
            // Walking backward lets RemoveAt run without skipping the next message.
            for (int i = Messages.Count - 1; i >= 0; i--)
            {
                // The slot depth is Count - i, so the newest message aims one offset below
                // UpperLeftPosition, at y 160, and older ones are pushed further down.
                Messages[i].Update(UpperLeftPosition + new Vector2(0, MessageYOffset * (Messages.Count - i)));
                // Alpha drops by one per Update, so a message starting at 255 reaches 5 and is
                // removed on the 251st call.
                if (Messages[i].TextColor.A > 5)
                {
                    Messages[i].TextColor.A -= 1;
                }
                else
                {
                    Messages.RemoveAt(i);
                }
            }
        }

        public void Draw()
        {
            int Count = Messages.Count;
            for (int i = 0; i < Count; i++)
            {
                Messages[i].Draw();
            }
        }
        #endregion

        #region Public Usage Functions

        public static void AddMessage(string text) { AddMessage(ref text, ref DefaultColor); }//calls the ref version, with the default color

        public static void AddMessage(string text, Color color) { AddMessage(ref text, ref color); }//calls the ref version

        public static void AddSecretMessage(string text) { if (Game1.GameHelper.GS.IsButtonDown(Buttons.LeftShoulder)) { AddMessage(text); } Trace.WriteLine(text); }//shown only while the left shoulder button is held

        public static void AddSecretMessage(string text, Color color) { if (Game1.GameHelper.GS.IsButtonDown(Buttons.LeftShoulder)) { AddMessage(text, color); } Trace.WriteLine(text); }//shown only while the left shoulder button is held

        #endregion


        static void AddMessage(ref string text, ref Color color)
        {
            Messages.Add(new Message(ref text, ref color, ref UpperLeftPosition)); Trace.WriteLine(text);
        }





    }
}
