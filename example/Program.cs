// The start: plays the Unity player's part, one typed action a line (see README).
using System;

Juego.Arranca();
string linea;
while ((linea = Console.ReadLine()) != null) Juego.Ejecuta(linea);
