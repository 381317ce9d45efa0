/*
 * Serializable container holding the survival, story and Nian map design sections.
 */
using System;

[Serializable]
public class MapDesignRoot
{
	public SurvivalMapDesignRoot survivalDesign;
    public StoryMapDesignRoot storyDesign;
    public NianMapDesignRoot nianDesign;
}
