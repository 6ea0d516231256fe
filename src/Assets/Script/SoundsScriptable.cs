/*
 * Holds references to audio clips as one Unity asset, so a single asset file supplies every voice
 * clip through a named field. The clips are assigned in the Inspector and grouped under labels for
 * prompts, mode introductions, numbers and operators, and object names. Any field left unassigned
 * stays null.
 */
using UnityEngine;

/// <summary>
/// CreateAssetMenu adds a Sounds entry to the Assets &gt; Create menu. The new asset's default file
/// name is ScriptableReward, the same default as the reward list asset, so Unity makes the second
/// name unique when both are created in one folder.
/// </summary>
[CreateAssetMenu(fileName = "ScriptableReward", menuName = "Sounds", order = 1)]
public class SoundsScriptable : ScriptableObject
{
    /// <summary>
    /// Header only draws a label in the Inspector above the next field. It changes no field or its
    /// stored data.
    /// </summary>
    [Header("Lion Sounds:")]
    public AudioClip NoSound;
    public AudioClip Ibelieveinyou;
    public AudioClip YouCanDoIt;
    [Header("MOde- Sounds :")]
    public AudioClip LearnToCount;
    public AudioClip CompareTheNumbers;
    public AudioClip SolveThePuzzle;
    public AudioClip LetsPracticeAddition;
    public AudioClip LetsPracticeSubtraction;
    public AudioClip FindTheAnswer;

    /// <summary>
    /// Spoken numbers use one field per value from Zero to Twenty, 21 clips in all. The class
    /// offers no lookup, so a caller wanting the clip for a number has to map the value to the
    /// field itself.
    /// </summary>
    [Header("Sound - LettersSound :")]
    public AudioClip Zero;
    public AudioClip one;
    public AudioClip Two;
    public AudioClip Three;
    public AudioClip Four;
    public AudioClip Five;
    public AudioClip Six;
    public AudioClip Seven;
    public AudioClip Eight;
    public AudioClip Nine;
    public AudioClip Ten;
    public AudioClip Eleven;
    public AudioClip Twelve;
    public AudioClip Thirteen;
    public AudioClip Fourteen;
    public AudioClip Fifteen;
    public AudioClip Sixteen;
    public AudioClip Seventeen;
    public AudioClip Eighteen;
    public AudioClip Nineteen;
    public AudioClip Twenty;

    /// <summary>
    /// These are the comparison clips. EqualTo and IsEqualto are separate fields, and each is
    /// assigned its own clip.
    /// </summary>
    public AudioClip GraterThan;
    public AudioClip LessThan;
    public AudioClip EqualTo;
    public AudioClip IsEqualto;

    /// <summary>
    /// These are the operator clips. Equal is a field distinct from EqualTo and IsEqualto above.
    /// </summary>
    public AudioClip Plus;
    public AudioClip Minus;
    public AudioClip Equal;
    [Header("Sound - ObjectSound:")]
    public AudioClip Acorns;
    public AudioClip Airplanes;
    public AudioClip AlarmClocks;
    public AudioClip Apples;
    public AudioClip Bags;   
    public AudioClip Balls;     
    public AudioClip Bananas;
    public AudioClip Beds;
    public AudioClip Bees;
    public AudioClip Birds;

    public AudioClip Boats;
    public AudioClip Bugs;
    public AudioClip Bulbs;
    public AudioClip Buns;
    public AudioClip Buses;

    public AudioClip Butterflies;
    public AudioClip Candies;
    public AudioClip Cans;
    public AudioClip Caps;
    public AudioClip Carrots;

    public AudioClip Cars;
    public AudioClip Cats;
    public AudioClip Catterpillars;
    public AudioClip Chameleon;
    public AudioClip Crocodiles;

    public AudioClip Crowns;
    public AudioClip Cubs;
    public AudioClip Cupcakes;
    public AudioClip Cups;
    public AudioClip Cycles;

    public AudioClip Diamonds;
    public AudioClip Dinosaur;
    public AudioClip Dogs;
    public AudioClip Drums;
    public AudioClip Ducks;
    
    public AudioClip Eagles;
    public AudioClip Eggs;
    /// <summary>
    /// Fish and Fishes are distinct fields and can be given different clips.
    /// </summary>
    public AudioClip Fish;
    public AudioClip Fishes;

    public AudioClip Flags;
    public AudioClip Flowers;
    public AudioClip Foxes;
    public AudioClip Frogs;
    public AudioClip Gifts;

    public AudioClip Giraffes;
    public AudioClip Globes;
    public AudioClip Goats;
    public AudioClip Grapes;
    public AudioClip Guitars;


    public AudioClip Hammers;
    public AudioClip Hamsters;
    public AudioClip Hens;
    public AudioClip Homes;
    public AudioClip Horse;
    public AudioClip Hourglasses;
    
    public AudioClip IceCreams;
    public AudioClip Jars;
    public AudioClip Jokers ;
    public AudioClip Jugs  ;
    public AudioClip Keys ;
   
    public AudioClip King ;
    public AudioClip Kites ;
    public AudioClip Lamps ;
    public AudioClip Leaves ;
    public AudioClip Locks ;

    public AudioClip Lotuses ;
    public AudioClip Magnets ;
    public AudioClip Mailboxes ;
    public AudioClip Mangoes ;
    public AudioClip MilkBottles ;

    public AudioClip Mugs ;
    public AudioClip Mushrooms ;
    public AudioClip Octopus ;
    public AudioClip Oranges ;
    public AudioClip Owls ;

    public AudioClip Parrots ;
    public AudioClip Peacocks ;
    public AudioClip Pigs ;
    public AudioClip Pinwheels ;
    public AudioClip Pots ;

    public AudioClip Rattles ;
    public AudioClip Rockets ;
    public AudioClip SantaCaps ;
    public AudioClip Snails ;
    public AudioClip Strawberries ;

    public AudioClip Strollers ;
    public AudioClip Teapots ;
    public AudioClip TeddyBears ;
    public AudioClip Ties ;
    public AudioClip Tins ;

    public AudioClip Tops ;
    public AudioClip Tortoises ;
    public AudioClip Toys ;
    public AudioClip Trees ;
    public AudioClip Trophies ;

    public AudioClip Trumpets ;
    public AudioClip Umbrellas ;
    public AudioClip Vans ;
    public AudioClip Whistles ;
    public AudioClip WobbleToys ;

    /// <summary>
    /// The remaining fields still appear under the ObjectSound label, since no later Header starts
    /// a new group.
    /// </summary>
    public AudioClip Tshirt ;
    public AudioClip Shoes ;
    public AudioClip bow ;
    public AudioClip Fan ;
    public AudioClip Chocolate ;

    public AudioClip IcecreamCandy ;
    public AudioClip Hat ;
}
