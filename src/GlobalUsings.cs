// The scoreboard of the game's settings, by the name that its readers use.
global using ScoreBoard = SpecialModifiersContext.ScoreBoard;
