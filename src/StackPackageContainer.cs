/*
 * Bundles one package run for a stack display: trigger hashes, the current package index, the run
 * and delivered counts, and the package list. The constructor stores each argument as given, so
 * the array and the list stay shared with the caller.
 */
using System.Collections.Generic;

public class StackPackageContainer
{
    public int[] AnimationTriggers;
    public int CurrentPackageIndex;
    public int AmountOfPackagesInRun;
    public int AmountOfPackagesDelivered;
    public StackDisplay StackDisplay;
    public List<int> Packages;

    public StackPackageContainer(
        int[] a_animationTriggers,
        int a_currentPackageIndex,
        int a_amountOfPackagesInRun,
        int a_amountOfPackagesDelivered,
        StackDisplay a_stackDisplay,
        List<int> a_packages)
    {
        AnimationTriggers = a_animationTriggers;
        CurrentPackageIndex = a_currentPackageIndex;
        AmountOfPackagesInRun = a_amountOfPackagesInRun;
        AmountOfPackagesDelivered = a_amountOfPackagesDelivered;
        StackDisplay = a_stackDisplay;
        Packages = a_packages;
    }
}
