/*
 * Declares an empty class with no fields or methods.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using Protocol;
using System.Xml.Serialization;

class SpriteParameter
{
}
