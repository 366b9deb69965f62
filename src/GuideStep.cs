/*
 * Identifies a guide step by type and id and converts it to and from a "type-id" string; for
 * example, type 3 with id 12 becomes "3-12". Also serves as an equality comparer that matches
 * steps on both fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Belsaro;
using UnityEngine.UI;

public class GuideStep : IEqualityComparer<GuideStep> {

    public GuideStepType type;
    public int id;

    public GuideStep(GuideStepType stepType = GuideStepType.Null, int stepId = 0) {
        this.type = stepType;
        this.id = stepId;
    }

    public string Serialized() {
        return string.Format("{0}-{1}", (int)type, id);
    }

    public void Parse(string serialized) {
        // Blank input leaves the step unchanged, and so does any field that fails to parse;
        // dash-separated fields after the second are ignored.
        if (string.IsNullOrWhiteSpace(serialized))
            return;

        string[] fields = serialized.Split('-');
        if (fields.Length >= 2) {
            int t;
            if (int.TryParse(fields[0], out t))
                type = (GuideStepType)t;
            int i;
            if (int.TryParse(fields[1], out i))
                id = i;
        }
    }

    public static GuideStep CreateFromString(string serialized) {
        GuideStep step = new GuideStep(GuideStepType.Null);
        step.Parse(serialized);
        return step;
    }

    public bool Equals(GuideStep x, GuideStep y) {
        // Two nulls compare equal, since both null-conditional results are null; one null against
        // a step compares unequal.
        return x?.type == y?.type && x?.id == y?.id;
    }

    public int GetHashCode(GuideStep obj) {
        int hashCode = 352033288;
        hashCode = hashCode * -1521134295 + type.GetHashCode();
        hashCode = hashCode * -1521134295 + id.GetHashCode();
        return hashCode;
    }
}
