/*
 * Turns string keys into spoken clips for number words, comparison and arithmetic words, object
 * names, mode titles and encouragement lines, all read from the SoundsScriptable asset in
 * SoundObject. Each public method switches on a case-sensitive key, picks one AudioClip field and
 * hands it to the PlayClip coroutine. PlayClip applies an optional delay and the global sound
 * switch on AudioManager, then plays through the shared static LetterWord source. LetterIs and
 * ModeName return the clip length so callers can time what follows, ObjectIs is a coroutine that
 * waits that long itself, and LionSound returns nothing. Awake must run before any of them,
 * because it is where LetterWord gets its AudioSource.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Derives from Singleton&lt;LetterSounds&gt;. Every playback method starts coroutines on this
/// component, and Unity refuses StartCoroutine on an inactive GameObject, so the object must be
/// active whenever these methods are called.
/// </summary>
public class LetterSounds : Singleton<LetterSounds> 
{
    /// <summary>
    /// Asset holding every clip the switches read. Each method reads .length straight from the
    /// chosen clip, so a clip left unassigned in the asset makes that read fail instead of yielding
    /// 0.
    /// </summary>
    public SoundsScriptable SoundObject;

    /// <summary>
    /// Static, so every caller shares one AudioSource. Playback goes through PlayOneShot on it,
    /// which lets several clips sound at once, for example a number word and an object name started
    /// close together, instead of one cutting the other off.
    /// </summary>
    public static AudioSource LetterWord;
    /// <summary>
    /// Because LetterWord is static, a later instance running Awake would replace the source for
    /// all callers, not just for itself.
    /// </summary>
    void Awake ()
    {
        // Takes the AudioSource on this same GameObject. If none is attached, GetComponent gives
        // null and PlayClip fails the first time it tries to play.
        LetterWord = transform.GetComponent<AudioSource>();
    }
    /// <summary>
    /// Starts the clip for a number word from Zero to Twenty or an operator word, and returns the
    /// clip length in seconds at once without waiting. The length does not include Delay: with
    /// Delay 1 and a 0.8 s clip the return is 0.8, while the sound ends about 1.8 s after the call,
    /// so callers that chain sounds must add the delay themselves. The length is returned even when
    /// sound is disabled and nothing plays.
    /// </summary>
    public float LetterIs(string Name,float Delay = 0f)
    {
        // Matching is exact and case-sensitive, and a null or unmatched Name falls through to
        // default.
        switch(Name)
        {
case "Zero":
StartCoroutine( PlayClip(SoundObject.Zero,Delay));
return SoundObject.Zero.length;
// The key is "One" while the field read is one; callers pass the key, so renaming the field does
// not change what they send.
case"One":
StartCoroutine( PlayClip(SoundObject.one,Delay));
return SoundObject.one.length;
case "Two":
StartCoroutine( PlayClip(SoundObject.Two,Delay));
return SoundObject.Two.length;
case "Three":
StartCoroutine( PlayClip(SoundObject.Three,Delay));
return SoundObject.Three.length;
case "Four":
StartCoroutine( PlayClip(SoundObject.Four,Delay));
return SoundObject.Four.length;
case "Five":
StartCoroutine( PlayClip(SoundObject.Five,Delay));
return SoundObject.Five.length;
case "Six":
StartCoroutine( PlayClip(SoundObject.Six,Delay));
return SoundObject.Six.length;
case "Seven":
StartCoroutine( PlayClip(SoundObject.Seven,Delay));
return SoundObject.Seven.length;
case"Eight":
StartCoroutine( PlayClip(SoundObject.Eight,Delay));
return SoundObject.Eight.length;
case "Nine":
StartCoroutine( PlayClip(SoundObject.Nine,Delay));
return SoundObject.Nine.length;
case "Ten":
StartCoroutine( PlayClip(SoundObject.Ten,Delay));
return SoundObject.Ten.length;
case "Eleven":
StartCoroutine( PlayClip(SoundObject.Eleven,Delay));
return SoundObject.Eleven.length;
case "Twelve":
StartCoroutine( PlayClip(SoundObject.Twelve,Delay));
return SoundObject.Twelve.length;
case "Thirteen":
StartCoroutine( PlayClip(SoundObject.Thirteen,Delay));
return SoundObject.Thirteen.length;
case"Fourteen":
StartCoroutine( PlayClip(SoundObject.Fourteen,Delay));
return SoundObject.Fourteen.length;
case "Fifteen":
StartCoroutine( PlayClip(SoundObject.Fifteen,Delay));
return SoundObject.Fifteen.length;
case "Sixteen":
StartCoroutine( PlayClip(SoundObject.Sixteen,Delay));
return SoundObject.Sixteen.length;
case "Seventeen":
StartCoroutine( PlayClip(SoundObject.Seventeen,Delay));
return SoundObject.Seventeen.length;
case "Eighteen":
StartCoroutine( PlayClip(SoundObject.Eighteen,Delay));
return SoundObject.Eighteen.length;
case"Nineteen":
StartCoroutine( PlayClip(SoundObject.Nineteen,Delay));
return SoundObject.Nineteen.length;
case "Twenty":
StartCoroutine( PlayClip(SoundObject.Twenty,Delay));
return SoundObject.Twenty.length;
// The key is GraterThan exactly as written, and a caller must send that spelling to reach the
// clip.
case "GraterThan":
StartCoroutine( PlayClip(SoundObject.GraterThan,Delay));
return SoundObject.GraterThan.length;
case "LessThan":
StartCoroutine( PlayClip(SoundObject.LessThan,Delay));
return SoundObject.LessThan.length;
case "Equal":
StartCoroutine( PlayClip(SoundObject.Equal,Delay));
return SoundObject.Equal.length;
case"Plus":
StartCoroutine( PlayClip(SoundObject.Plus,Delay));
return SoundObject.Plus.length;
case"Minus":
StartCoroutine( PlayClip(SoundObject.Minus,Delay));
return SoundObject.Minus.length;
// IsEqualto plays its own clip, which is separate from the one behind Equal, so the two keys give
// different recordings.
case "IsEqualto":
StartCoroutine( PlayClip(SoundObject.IsEqualto,Delay));
return SoundObject.IsEqualto.length;
// Lowercase "equal" is a second key for the same Equal clip, so both spellings give the same sound
// and the same returned length.
case "equal":
StartCoroutine( PlayClip(SoundObject.Equal,Delay));
return SoundObject.Equal.length;
// Unknown keys play nothing and return 0, so a caller adding the result to a timer moves on
// without waiting.
default:
return 0f;
        }
    }

 /// <summary>
 /// Coroutine form for object names. Because it is an iterator, calling it without StartCoroutine
 /// or a yield on it runs none of the body, so nothing plays. It finishes only after the clip
 /// length has passed, but that wait starts at once and leaves out Delay. With Delay 0.5 and a 2 s
 /// clip, the coroutine ends at 2 s while the clip finishes near 2.5 s.
 /// </summary>
 public IEnumerator ObjectIs(string Name,float Delay = 0f)
 {
     // Keys are display-style names, some with spaces such as "Alarm Clocks", "Milk Bottles" or
     // "Teddy Bears". Each maps to a field with the spaces removed, and matching is exact, so
     // "alarm clocks" would match nothing.
     switch (Name)
     {
     // Every case follows the same three steps: start playback in its own coroutine, wait the clip
     // length, then end.
     case "Acorns":
         // PlayClip runs as a separate coroutine, so this one keeps its own timing on the clip
         // length while PlayClip handles any delay and the sound switch.
         StartCoroutine( PlayClip(SoundObject.Acorns,Delay));
         yield return new WaitForSeconds(SoundObject.Acorns.length);
         // yield break ends the coroutine right after the wait, so the zero wait at the bottom
         // runs only for unmatched keys.
         yield break;
     case "Airplanes":
         StartCoroutine( PlayClip(SoundObject.Airplanes,Delay));
         yield return new WaitForSeconds(SoundObject.Airplanes.length);
         yield break;
     case "Alarm Clocks":
         StartCoroutine( PlayClip(SoundObject.AlarmClocks,Delay));
         yield return new WaitForSeconds(SoundObject.AlarmClocks.length);
         yield break;
     case "Apples":
         StartCoroutine( PlayClip(SoundObject.Apples,Delay));
         yield return new WaitForSeconds(SoundObject.Apples.length);
         yield break;
     case "Bags":
         StartCoroutine( PlayClip(SoundObject.Bags,Delay));
         yield return new WaitForSeconds(SoundObject.Bags.length);
         yield break;
     case "Balls":
         StartCoroutine( PlayClip(SoundObject.Balls,Delay));
         yield return new WaitForSeconds(SoundObject.Balls.length);
         yield break;
     case "Bananas":
         StartCoroutine( PlayClip(SoundObject.Bananas,Delay));
         yield return new WaitForSeconds(SoundObject.Bananas.length);
         yield break;
     case "Beds":
         StartCoroutine( PlayClip(SoundObject.Beds,Delay));
         yield return new WaitForSeconds(SoundObject.Beds.length);
         yield break;
     case "Bees":
         StartCoroutine( PlayClip(SoundObject.Bees,Delay));
         yield return new WaitForSeconds(SoundObject.Bees.length);
         yield break;
     case "Birds":
         StartCoroutine( PlayClip(SoundObject.Birds,Delay));
         yield return new WaitForSeconds(SoundObject.Birds.length);
         yield break;
     case "Boats":
         StartCoroutine( PlayClip(SoundObject.Boats,Delay));
         yield return new WaitForSeconds(SoundObject.Boats.length);
         yield break;
     case "Bugs":
         StartCoroutine( PlayClip(SoundObject.Bugs,Delay));
         yield return new WaitForSeconds(SoundObject.Bugs.length);
         yield break;
     case "Bulbs":
         StartCoroutine( PlayClip(SoundObject.Bulbs,Delay));
         yield return new WaitForSeconds(SoundObject.Bulbs.length);
         yield break;
     case "Buns":
         StartCoroutine( PlayClip(SoundObject.Buns,Delay));
         yield return new WaitForSeconds(SoundObject.Buns.length);
         yield break;
     case "Buses":
         StartCoroutine( PlayClip(SoundObject.Buses,Delay));
         yield return new WaitForSeconds(SoundObject.Buses.length);
         yield break;
     case "Butterflies":
         StartCoroutine( PlayClip(SoundObject.Butterflies,Delay));
         yield return new WaitForSeconds(SoundObject.Butterflies.length);
         yield break;
     case "Candies":
         StartCoroutine( PlayClip(SoundObject.Candies,Delay));
         yield return new WaitForSeconds(SoundObject.Candies.length);
         yield break;
     case "Cans":
         StartCoroutine( PlayClip(SoundObject.Cans,Delay));
         yield return new WaitForSeconds(SoundObject.Cans.length);
         yield break;
     case "Caps":
         StartCoroutine( PlayClip(SoundObject.Caps,Delay));
         yield return new WaitForSeconds(SoundObject.Caps.length);
         yield break;
     case "Carrots":
         StartCoroutine( PlayClip(SoundObject.Carrots,Delay));
         yield return new WaitForSeconds(SoundObject.Carrots.length);
         yield break;
     case "Cars":
         StartCoroutine( PlayClip(SoundObject.Cars,Delay));
         yield return new WaitForSeconds(SoundObject.Cars.length);
         yield break;
     case "Cats":
         StartCoroutine( PlayClip(SoundObject.Cats,Delay));
         yield return new WaitForSeconds(SoundObject.Cats.length);
         yield break;
     // The key Caterpillars reads the field Catterpillars. Renaming either side must keep that
     // pairing, or callers sending the key will reach the wrong member.
     case "Caterpillars":
         StartCoroutine( PlayClip(SoundObject.Catterpillars,Delay));
         yield return new WaitForSeconds(SoundObject.Catterpillars.length);
         yield break;
     case "Chameleon":
         StartCoroutine( PlayClip(SoundObject.Chameleon,Delay));
         yield return new WaitForSeconds(SoundObject.Chameleon.length);
         yield break;
     case "Crocodiles":
         StartCoroutine( PlayClip(SoundObject.Crocodiles,Delay));
         yield return new WaitForSeconds(SoundObject.Crocodiles.length);
         yield break;
     case "Crowns":
         StartCoroutine( PlayClip(SoundObject.Crowns,Delay));
         yield return new WaitForSeconds(SoundObject.Crowns.length);
         yield break;
     case "Cubs":
         StartCoroutine( PlayClip(SoundObject.Cubs,Delay));
         yield return new WaitForSeconds(SoundObject.Cubs.length);
         yield break;
     case "Cupcakes":
         StartCoroutine( PlayClip(SoundObject.Cupcakes,Delay));
         yield return new WaitForSeconds(SoundObject.Cupcakes.length);
         yield break;
     case "Cups":
         StartCoroutine( PlayClip(SoundObject.Cups,Delay));
         yield return new WaitForSeconds(SoundObject.Cups.length);
         yield break;
     case "Cycles":
         StartCoroutine( PlayClip(SoundObject.Cycles,Delay));
         yield return new WaitForSeconds(SoundObject.Cycles.length);
         yield break;
     case "Diamonds":
         StartCoroutine( PlayClip(SoundObject.Diamonds,Delay));
         yield return new WaitForSeconds(SoundObject.Diamonds.length);
         yield break;
     case "Dinosaur":
         StartCoroutine( PlayClip(SoundObject.Dinosaur,Delay));
         yield return new WaitForSeconds(SoundObject.Dinosaur.length);
         yield break;
     case "Dogs":
         StartCoroutine( PlayClip(SoundObject.Dogs,Delay));
         yield return new WaitForSeconds(SoundObject.Dogs.length);
         yield break;
     case "Drums":
         StartCoroutine( PlayClip(SoundObject.Drums,Delay));
         yield return new WaitForSeconds(SoundObject.Drums.length);
         yield break;
     case "Ducks":
         StartCoroutine( PlayClip(SoundObject.Ducks,Delay));
         yield return new WaitForSeconds(SoundObject.Ducks.length);
         yield break;
     case "Eagles":
         StartCoroutine( PlayClip(SoundObject.Eagles,Delay));
         yield return new WaitForSeconds(SoundObject.Eagles.length);
         yield break;
     case "Eggs":
         StartCoroutine( PlayClip(SoundObject.Eggs,Delay));
         yield return new WaitForSeconds(SoundObject.Eggs.length);
         yield break;
     case "Fish":
         StartCoroutine( PlayClip(SoundObject.Fish,Delay));
         yield return new WaitForSeconds(SoundObject.Fish.length);
         yield break;
     // Fish and Fishes are separate keys with separate clips, so the singular and plural forms
     // give different recordings.
     case "Fishes":
         StartCoroutine( PlayClip(SoundObject.Fishes,Delay));
         yield return new WaitForSeconds(SoundObject.Fishes.length);
         yield break;
     case "Flags":
         StartCoroutine( PlayClip(SoundObject.Flags,Delay));
         yield return new WaitForSeconds(SoundObject.Flags.length);
         yield break;
     case "Flowers":
         StartCoroutine( PlayClip(SoundObject.Flowers,Delay));
         yield return new WaitForSeconds(SoundObject.Flowers.length);
         yield break;
     case "Foxes":
         StartCoroutine( PlayClip(SoundObject.Foxes,Delay));
         yield return new WaitForSeconds(SoundObject.Foxes.length);
         yield break;
     case "Frogs":
         StartCoroutine( PlayClip(SoundObject.Frogs,Delay));
         yield return new WaitForSeconds(SoundObject.Frogs.length);
         yield break;
     case "Gifts":
         StartCoroutine( PlayClip(SoundObject.Gifts,Delay));
         yield return new WaitForSeconds(SoundObject.Gifts.length);
         yield break;
     case "Giraffes":
         StartCoroutine( PlayClip(SoundObject.Giraffes,Delay));
         yield return new WaitForSeconds(SoundObject.Giraffes.length);
         yield break;
     case "Globes":
         StartCoroutine( PlayClip(SoundObject.Globes,Delay));
         yield return new WaitForSeconds(SoundObject.Globes.length);
         yield break;
     case "Goats":
         StartCoroutine( PlayClip(SoundObject.Goats,Delay));
         yield return new WaitForSeconds(SoundObject.Goats.length);
         yield break;
     case "Grapes":
         StartCoroutine( PlayClip(SoundObject.Grapes,Delay));
         yield return new WaitForSeconds(SoundObject.Grapes.length);
         yield break;
     case "Guitars":
         StartCoroutine( PlayClip(SoundObject.Guitars,Delay));
         yield return new WaitForSeconds(SoundObject.Guitars.length);
         yield break;
     case "Hammers":
         StartCoroutine( PlayClip(SoundObject.Hammers,Delay));
         yield return new WaitForSeconds(SoundObject.Hammers.length);
         yield break;
     case "Hamsters":
         StartCoroutine( PlayClip(SoundObject.Hamsters,Delay));
         yield return new WaitForSeconds(SoundObject.Hamsters.length);
         yield break;
     case "Hens":
         StartCoroutine( PlayClip(SoundObject.Hens,Delay));
         yield return new WaitForSeconds(SoundObject.Hens.length);
         yield break;
     case "Homes":
         StartCoroutine( PlayClip(SoundObject.Homes,Delay));
         yield return new WaitForSeconds(SoundObject.Homes.length);
         yield break;
     case "Horse":
         StartCoroutine( PlayClip(SoundObject.Horse,Delay));
         yield return new WaitForSeconds(SoundObject.Horse.length);
         yield break;
     case "Hourglasses":
         StartCoroutine( PlayClip(SoundObject.Hourglasses,Delay));
         yield return new WaitForSeconds(SoundObject.Hourglasses.length);
         yield break;
     // IceCreams and IcecreamCandy further down are distinct keys, each with its own clip and
     // length.
     case "IceCreams":
         StartCoroutine( PlayClip(SoundObject.IceCreams,Delay));
         yield return new WaitForSeconds(SoundObject.IceCreams.length);
         yield break;
     case "Jars":
         StartCoroutine( PlayClip(SoundObject.Jars,Delay));
         yield return new WaitForSeconds(SoundObject.Jars.length);
         yield break;
     case "Jokers":
         StartCoroutine( PlayClip(SoundObject.Jokers,Delay));
         yield return new WaitForSeconds(SoundObject.Jokers.length);
         yield break;
     case "Jugs":
         StartCoroutine( PlayClip(SoundObject.Jugs,Delay));
         yield return new WaitForSeconds(SoundObject.Jugs.length);
         yield break;
     case "Keys":
         StartCoroutine( PlayClip(SoundObject.Keys,Delay));
         yield return new WaitForSeconds(SoundObject.Keys.length);
         yield break;
     case "King":
         StartCoroutine( PlayClip(SoundObject.King,Delay));
         yield return new WaitForSeconds(SoundObject.King.length);
         yield break;
     case "Kites":
         StartCoroutine( PlayClip(SoundObject.Kites,Delay));
         yield return new WaitForSeconds(SoundObject.Kites.length);
         yield break;
     case "Lamps":
         StartCoroutine( PlayClip(SoundObject.Lamps,Delay));
         yield return new WaitForSeconds(SoundObject.Lamps.length);
         yield break;
     case "Leaves":
         StartCoroutine( PlayClip(SoundObject.Leaves,Delay));
         yield return new WaitForSeconds(SoundObject.Leaves.length);
         yield break;
     case "Locks":
         StartCoroutine( PlayClip(SoundObject.Locks,Delay));
         yield return new WaitForSeconds(SoundObject.Locks.length);
         yield break;
     case "Lotuses":
         StartCoroutine( PlayClip(SoundObject.Lotuses,Delay));
         yield return new WaitForSeconds(SoundObject.Lotuses.length);
         yield break;
     case "Magnets":
         StartCoroutine( PlayClip(SoundObject.Magnets,Delay));
         yield return new WaitForSeconds(SoundObject.Magnets.length);
         yield break;
     case "Mailboxes":
         StartCoroutine( PlayClip(SoundObject.Mailboxes,Delay));
         yield return new WaitForSeconds(SoundObject.Mailboxes.length);
         yield break;
     case "Mangoes":
         StartCoroutine( PlayClip(SoundObject.Mangoes,Delay));
         yield return new WaitForSeconds(SoundObject.Mangoes.length);
         yield break;
     // The spaced key "Milk Bottles" maps to the field MilkBottles, so callers must include the
     // space.
     case "Milk Bottles":
         StartCoroutine( PlayClip(SoundObject.MilkBottles,Delay));
         yield return new WaitForSeconds(SoundObject.MilkBottles.length);
         yield break;
     case "Mugs":
         StartCoroutine( PlayClip(SoundObject.Mugs,Delay));
         yield return new WaitForSeconds(SoundObject.Mugs.length);
         yield break;
     case "Mushrooms":
         StartCoroutine( PlayClip(SoundObject.Mushrooms,Delay));
         yield return new WaitForSeconds(SoundObject.Mushrooms.length);
         yield break;
     case "Octopus":
         StartCoroutine( PlayClip(SoundObject.Octopus,Delay));
         yield return new WaitForSeconds(SoundObject.Octopus.length);
         yield break;
     case "Oranges":
         StartCoroutine( PlayClip(SoundObject.Oranges,Delay));
         yield return new WaitForSeconds(SoundObject.Oranges.length);
         yield break;
     case "Owls":
         StartCoroutine( PlayClip(SoundObject.Owls,Delay));
         yield return new WaitForSeconds(SoundObject.Owls.length);
         yield break;
     case "Parrots":
         StartCoroutine( PlayClip(SoundObject.Parrots,Delay));
         yield return new WaitForSeconds(SoundObject.Parrots.length);
         yield break;
     case "Peacocks":
         StartCoroutine( PlayClip(SoundObject.Peacocks,Delay));
         yield return new WaitForSeconds(SoundObject.Peacocks.length);
         yield break;
     case "Pigs":
         StartCoroutine( PlayClip(SoundObject.Pigs,Delay));
         yield return new WaitForSeconds(SoundObject.Pigs.length);
         yield break;
     case "Pinwheels":
         StartCoroutine( PlayClip(SoundObject.Pinwheels,Delay));
         yield return new WaitForSeconds(SoundObject.Pinwheels.length);
         yield break;
     case "Pots":
         StartCoroutine( PlayClip(SoundObject.Pots,Delay));
         yield return new WaitForSeconds(SoundObject.Pots.length);
         yield break;
     case "Rattles":
         StartCoroutine( PlayClip(SoundObject.Rattles,Delay));
         yield return new WaitForSeconds(SoundObject.Rattles.length);
         yield break;
     case "Rockets":
         StartCoroutine( PlayClip(SoundObject.Rockets,Delay));
         yield return new WaitForSeconds(SoundObject.Rockets.length);
         yield break;
     case "Santa Caps":
         StartCoroutine( PlayClip(SoundObject.SantaCaps,Delay));
         yield return new WaitForSeconds(SoundObject.SantaCaps.length);
         yield break;
     case "Snails":
         StartCoroutine( PlayClip(SoundObject.Snails,Delay));
         yield return new WaitForSeconds(SoundObject.Snails.length);
         yield break;
     case "Strawberries":
         StartCoroutine( PlayClip(SoundObject.Strawberries,Delay));
         yield return new WaitForSeconds(SoundObject.Strawberries.length);
         yield break;
     case "Strollers":
         StartCoroutine( PlayClip(SoundObject.Strollers,Delay));
         yield return new WaitForSeconds(SoundObject.Strollers.length);
         yield break;
     case "Teapots":
         StartCoroutine( PlayClip(SoundObject.Teapots,Delay));
         yield return new WaitForSeconds(SoundObject.Teapots.length);
         yield break;
     case "Teddy Bears":
         StartCoroutine( PlayClip(SoundObject.TeddyBears,Delay));
         yield return new WaitForSeconds(SoundObject.TeddyBears.length);
         yield break;
     case "Ties":
         StartCoroutine( PlayClip(SoundObject.Ties,Delay));
         yield return new WaitForSeconds(SoundObject.Ties.length);
         yield break;
     case "Tins":
         StartCoroutine( PlayClip(SoundObject.Tins,Delay));
         yield return new WaitForSeconds(SoundObject.Tins.length);
         yield break;
     case "Tops":
         StartCoroutine( PlayClip(SoundObject.Tops,Delay));
         yield return new WaitForSeconds(SoundObject.Tops.length);
         yield break;
     case "Tortoises":
         StartCoroutine( PlayClip(SoundObject.Tortoises,Delay));
         yield return new WaitForSeconds(SoundObject.Tortoises.length);
         yield break;
     case "Toys":
         StartCoroutine( PlayClip(SoundObject.Toys,Delay));
         yield return new WaitForSeconds(SoundObject.Toys.length);
         yield break;
     case "Trees":
         StartCoroutine( PlayClip(SoundObject.Trees,Delay));
         yield return new WaitForSeconds(SoundObject.Trees.length);
         yield break;
     case "Trophies":
         StartCoroutine( PlayClip(SoundObject.Trophies,Delay));
         yield return new WaitForSeconds(SoundObject.Trophies.length);
         yield break;
     case "Trumpets":
         StartCoroutine( PlayClip(SoundObject.Trumpets,Delay));
         yield return new WaitForSeconds(SoundObject.Trumpets.length);
         yield break;
     case "Umbrellas":
         StartCoroutine( PlayClip(SoundObject.Umbrellas,Delay));
         yield return new WaitForSeconds(SoundObject.Umbrellas.length);
         yield break;
     case "Vans":
         StartCoroutine( PlayClip(SoundObject.Vans,Delay));
         yield return new WaitForSeconds(SoundObject.Vans.length);
         yield break;
     case "Whistles":
         StartCoroutine( PlayClip(SoundObject.Whistles,Delay));
         yield return new WaitForSeconds(SoundObject.Whistles.length);
         yield break;
     case "Wobble Toys":
         StartCoroutine( PlayClip(SoundObject.WobbleToys,Delay));
         yield return new WaitForSeconds(SoundObject.WobbleToys.length);
         yield break;
     // The entries from here to the end of the switch follow the same pattern as the ones above,
     // so a new object is added the same way: a case with its key, a clip field on the asset, and
     // the three steps.
     case "Tshirt":
         StartCoroutine( PlayClip(SoundObject.Tshirt,Delay));
         yield return new WaitForSeconds(SoundObject.Tshirt.length);
         yield break;
     case "Shoes":
         StartCoroutine( PlayClip(SoundObject.Shoes,Delay));
         yield return new WaitForSeconds(SoundObject.Shoes.length);
         yield break;
     // Lowercase "bow" matches only in that case; "Bow" falls through to the zero wait and plays
     // nothing.
     case "bow":
         StartCoroutine( PlayClip(SoundObject.bow,Delay));
         yield return new WaitForSeconds(SoundObject.bow.length);
         yield break;
     case "Fan":
         StartCoroutine( PlayClip(SoundObject.Fan,Delay));
         yield return new WaitForSeconds(SoundObject.Fan.length);
         yield break;
     case "Chocolate":
         StartCoroutine( PlayClip(SoundObject.Chocolate,Delay));
         yield return new WaitForSeconds(SoundObject.Chocolate.length);
         yield break;
     case "IcecreamCandy":
         StartCoroutine( PlayClip(SoundObject.IcecreamCandy,Delay));
         yield return new WaitForSeconds(SoundObject.IcecreamCandy.length);
         yield break;
     case "Hat":
         StartCoroutine( PlayClip(SoundObject.Hat,Delay));
         yield return new WaitForSeconds(SoundObject.Hat.length);
         yield break;
     }
     // Reached only when no case matched. The zero wait still yields, so the caller resumes on a
     // later frame rather than straight away, and nothing is played.
     yield return new WaitForSeconds(0f);
 }
 
    /// <summary>
    /// Plays the spoken title for a game mode and returns its length. The timing rules match
    /// LetterIs: Delay is not in the returned value, the length comes back even with sound off, and
    /// unknown keys return 0. The keys are mode identifiers that differ from the clip field names,
    /// for example CompareNumber plays CompareTheNumbers and AdditionFun plays
    /// LetsPracticeAddition.
    /// </summary>
    public float ModeName(string ModeName,float Delay = 0f)
    {
        // Case-sensitive match on the mode identifier, and a null ModeName goes to default.
        switch(ModeName)
        {
            case "LearnToCount":
            StartCoroutine(PlayClip(SoundObject.LearnToCount,Delay));
            return SoundObject.LearnToCount.length;
            case "CompareNumber":
            StartCoroutine(PlayClip(SoundObject.CompareTheNumbers,Delay));
            return SoundObject.CompareTheNumbers.length;
            case "SolvePuzzle":
            StartCoroutine(PlayClip(SoundObject.SolveThePuzzle,Delay));
            return SoundObject.SolveThePuzzle.length;
            case "AdditionFun":
            StartCoroutine(PlayClip(SoundObject.LetsPracticeAddition,Delay));
            return SoundObject.LetsPracticeAddition.length;
            case "SubtractionFun":
            StartCoroutine(PlayClip(SoundObject.LetsPracticeSubtraction,Delay));
            return SoundObject.LetsPracticeSubtraction.length;
            case "FindTheAnswer":
            StartCoroutine(PlayClip(SoundObject.FindTheAnswer,Delay));
            return SoundObject.FindTheAnswer.length;
            default:
            return 0f;
        }
    }
  
    /// <summary>
    /// Plays an encouragement line without returning its length, so callers cannot time against
    /// these clips through this method. The switch has no default, so an unmatched key does
    /// nothing.
    /// </summary>
    public void LionSound(string SoundName,float Delay = 0f)
    {
        switch(SoundName)
        {
            // NoSound is a key with a clip of its own in the asset, and it is played through
            // PlayClip like the other two rather than skipping playback.
            case "NoSound":
            StartCoroutine(PlayClip(SoundObject.NoSound,Delay));
            break;
            case "Ibelieveinyou":
            StartCoroutine(PlayClip(SoundObject.Ibelieveinyou,Delay));
            break;
            case "YouCanDoIt":
            StartCoroutine(PlayClip(SoundObject.YouCanDoIt,Delay));
            break;
            
        }
    }
    /// <summary>
    /// Shared playback path for every method above. The sound switch is read once when the
    /// coroutine starts, before any delay. Turning sound off during the wait therefore does not
    /// stop a clip already scheduled, and turning it on does not revive a skipped one.
    /// </summary>
    IEnumerator PlayClip(AudioClip CurrentClip,float Delay = 0f)
    {
        if (AudioManager.Instance.isSoundEnabled)
        {
            // Any nonzero Delay, negative included, takes the waiting branch. A zero Delay plays
            // during the StartCoroutine call itself, since a coroutine runs synchronously up to
            // its first yield.
            if (Delay != 0)
            {
                // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the clip is held
                // until time runs again.
                yield return new WaitForSeconds(Delay);
                // PlayOneShot does not stop what LetterWord is already playing, so overlapping
                // requests mix instead of replacing each other.
                LetterWord.PlayOneShot(CurrentClip);
            }
            else
            {
                LetterWord.PlayOneShot(CurrentClip);
            }
        }
    }
}
