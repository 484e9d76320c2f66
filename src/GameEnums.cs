/*
 * Shared enums. The playerType order gives array index 0 to the alien and 1 to the astronaut.
 */
using UnityEngine;

public enum GameState { AlienMenu = 1, AlienGame , AstronautMenu, AstronautGame, Final}

public enum playerType { Alien, Astronaut}

public enum astronautType { faster, antiTrap, biggerTimeRound }

public enum ArrowDirection { Up, Down, Left, Right }
