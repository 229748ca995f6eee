/*
 * Empty singleton component for sound effects, with no members of its own.
 */
using UnityEngine;

public class SEManager : SingletonMonoBehaviour<SEManager>
{
} // Class definition
