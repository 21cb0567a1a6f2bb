namespace R_Func_Executer
{
    /// <summary>
    /// Functions of the "Compress and Encode Data" tab, one per R script Form1 runs.
    /// </summary>
    public enum EncodedDataFunctions
    {
        emb_data,
        fit_cvae,
        fit_stae,
        fit_edec,
        fit_vae,
        train_vae,
        fit_rbm,
        gen_SNP,
        Predict
    }

    /// <summary>
    /// Functions of the "Stratification" tab.
    /// </summary>
    public enum StratificationFunctions
    {
        bclus,
        legclust,
        ceclus,
        fclus,
        gecm,
        mclclus,
        Startfy
    }

    /// <summary>
    /// Functions of the "Information Theoretic Indices" tab.
    /// </summary>
    public enum InformationTheoreticIndicesFunctions
    {
        mi_clus,
        bdm_clus
    }
}
