/// <summary>
/// Word lists of the slice categories; a fruit's sprite is its name, and its halves add "_r" and "_l".
/// </summary>
public class Names {

	/// <summary>
	/// Five categories have their own list; any other value gives NameFruit.
	/// </summary>
	static string[] getNames(int category){
		switch (category) {
			case Def.CATEGORY_VEGETABLE:
				return NameVegetables.NAME;
			case Def.CATEGORY_COLOR:
				return NameColor.NAME;
			case Def.CATEGORY_SHAPE:
				return NameShape.NAME;
			case Def.CATEGORY_NUMBERS:
				return NameNumbers.NAME;
			case Def.CATEGORY_ALPHABET:
				return NameAlphabet.NAME;
		}
		return NameFruit.NAME;
	}

	/// <summary>
	/// Scenes uses this count to build three sprite names per word.
	/// </summary>
	public static int getNameNum(int category){
		return getNames(category).Length;
	}

	public static string getName(int category, int id, int type){
		// id must be below getNameNum(category), or the array index throws.
		string name = getNames(category)[id];
		// getName(Def.CATEGORY_COLOR, 2, Fruit.RIGHT) gives yellow_r; any type other than RIGHT or
		// LEFT keeps the bare word.
		if (type == Fruit.RIGHT) {
			name += "_r";
		} else if (type == Fruit.LEFT) {
			name += "_l";
		}
		return name;
	}
}

/// <summary>
/// The first five follow SoundSliceManager's SOUND_KIWI..SOUND_STRAWBERRIES order.
/// </summary>
public class NameFruit {
	public static string[] NAME = new string[] { "kiwi", "orange", "apple", "banana", "strawberries", "grape",
		"watermelon", "peach", "pear", "pineapple", "lemon", "cherry", "melon", "mango", "plum", "persimmon", "blueberry", "coconut" };
}

public class NameVegetables {
	public static string[] NAME = new string[] { "carrot", "corn", "potato", "tomato", "cucumber", "onion", "cabbage",
		"pumpkin", "eggplant", "pepper", "garlic", "radish", "lettuce", "broccoli", "spinach", "mushroom", "ginger", "bean", "pea", "celery" };
}

public class NameColor {
	public static string[] NAME = new string[] { "red", "orange", "yellow", "green", "blue", "purple", "pink", "brown",
		"black", "white", "gray" };
}

public class NameShape {
	public static string[] NAME = new string[] { "circle", "triangle", "square", "rectangle", "star", "heart", "diamond",
		"oval", "pentagon", "hexagon", "octagon" };
}

/// <summary>
/// Numbers are stored as text, so the right half of 10 is 10_r.
/// </summary>
public class NameNumbers {
	public static string[] NAME = new string[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10",
		"11", "12", "13", "14", "15", "16", "17", "18", "19", "20" };
}

/// <summary>
/// The list holds all 26 lowercase letters, so ids run from 0 to 25.
/// </summary>
public class NameAlphabet {
	public static string[] NAME = new string[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m",
		"n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z" };
}
