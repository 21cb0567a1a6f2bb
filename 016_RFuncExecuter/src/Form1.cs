/*
 * Runs R functions picked from three lists against the program path held in tRScript, and shows
 * what each run returns. Form1_Load fills the lists from three enum types, subscribes to their
 * click events and restores the saved path, which tRScript_EditValueChanged writes back under the
 * same "rScript" key. Each click handler calls InitialValidation first, then switches on the
 * clicked enum value and passes the path, one R function definition held in a string, and args to
 * RStreams.RunScriptByScript. The returned text goes to ShowOutput. Failures surface as message
 * boxes at two levels: an inner try in each case and an outer try around the whole switch.
 */
using RhoAppSettingsManagement.Logic;
using MeldeLor;
using System;
using System.Linq;
using System.Resources;
using System.Text;

namespace R_Func_Executer
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once the designer code has created the three ucFunctionList controls, so they exist
        /// before anything here touches them.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Each list is filled from one enum type together with the EnumResources resource
            // manager. The clicked entry later comes back as e.FoundEntities, and the matching
            // handler casts it to that same enum, so a list and its handler must stay paired with
            // one type.
            ddCompressdData._Populate(typeof(EncodedDataFunctions), Properties.EnumResources.ResourceManager);
            ddStratification._Populate(typeof(StratificationFunctions), Properties.EnumResources.ResourceManager);
            ddTheoretic._Populate(typeof(InformationTheoreticIndicesFunctions), Properties.EnumResources.ResourceManager);

            // Each list gets its own handler, and each handler switches over only its own enum.
            ddCompressdData._Clicked += DdCompressdData__Clicked;
            ddStratification._Clicked += ddStratification__Clicked;
            ddTheoretic._Clicked += ddTheoretic__Clicked;
            // A null from the settings store becomes an empty string, so the box never holds null.
            // An empty path then fails the first check in InitialValidation.
            tRScript.Text = AppSettingsManager.GetValue("", "rScript")??"";
        }

         /// <summary>
         /// Gate shared by all three click handlers, which go on only when it returns true. It
         /// fails when the path box is empty or names no existing file, showing an error box, or
         /// when the input-file dialog is closed with anything but OK, which shows nothing.
         /// </summary>
         bool InitialValidation(out string args)
        {
            // An out parameter must be assigned on every path before the method returns, so args
            // is set first. No later step here changes it, so callers always receive an empty
            // string.
            args = "";
            if (string.IsNullOrEmpty(tRScript.Text) || !File.Exists(tRScript.Text))
            {
                MessageBox.Show("R-Script file not exists. Choose the right file and try again", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // The dialog is modal, so the handler waits here. Only the OK result is checked.
            if (new FrmChooseInputFile().ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Shows what the run of the chosen function gave back on its standard output.
        /// </summary>
        void ShowOutput(Enum function, string output)
        {
            // A null or empty result is replaced by a fixed sentence so the box is never blank.
            // The caption is the enum member's name from ToString, for example "fit_stae".
            MessageBox.Show(string.IsNullOrEmpty(output) ? "The script gave back no output." : output, function.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Handles clicks in the compress-and-encode list. Validation runs before the clicked value
        /// is read, so a failed check returns without touching e.
        /// </summary>
        private void DdCompressdData__Clicked(object sender, ButtonClickHandlerArgs e)
        {
            if (!InitialValidation(out string? args))
                return;

            // The clicked entry is cast to EncodedDataFunctions, the enum this list was filled
            // from in Form1_Load.
            EncodedDataFunctions function = (EncodedDataFunctions)e.FoundEntities;
            // Each case has its own try that shows the exception's message, so this outer catch
            // only sees exceptions raised outside the individual RunScriptByScript calls.
            try
            {
                // Only members with a case below do anything. Any other value reaches default and
                // the click ends silently.
                switch (function)
                {
                    // The script builds a second Keras model that shares the first model's input
                    // and ends at the layer named by data_layer_name. Predicting with it on data
                    // gives that layer's activations as the embedding.
                    case EncodedDataFunctions.emb_data:
                        {
                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "\r\n\r\nemb_data <- function(model, data_layer_name, data) {\r\n  # Extract the embedding layer from the model\r\n  embedding_layer <- model$get_layer(data_layer_name)\r\n\r\n  input_data <- model$input\r\n  output_embedding <- embedding_layer$output\r\n  embedding_model <- keras::keras_model(inputs = input_data, outputs = output_embedding)\r\n\r\n  # Get the embedded feature space\r\n  embeddings <- embedding_model %>% predict(data)\r\n  return(embeddings)\r\n}", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }


                    
                    // The encoder reads the features and the label columns side by side, through
                    // dense layers of 256 and then 128 units, down to z_mean and z_log_var of size
                    // latent_dim. The decoder input is latent_dim plus the label width; with the
                    // default latent_dim of 2 and 3 label columns it takes 5 values. The script
                    // returns the encoder, decoder and full model as a named list.
                    case EncodedDataFunctions.fit_cvae:
                        {
                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "\r\n\r\nfit_cvae <- function(x_train, y_train, latent_dim=2, epochs=50, batch_size=128) {\r\n  input_shape <- dim(x_train)[2]  # Number of features\r\n  label_shape <- dim(y_train)[2]  # Number of classes or labels\r\n\r\n  # Encoder\r\n  inputs <- layer_input(shape=input_shape)\r\n  labels <- layer_input(shape=label_shape)\r\n  encoder_input <- layer_concatenate(list(inputs, labels))\r\n\r\n  encoded <- encoder_input %>%\r\n    layer_dense(units=256, activation='relu') %>%\r\n    layer_dense(units=128, activation='relu')\r\n\r\n  z_mean <- encoded %>% layer_dense(units=latent_dim)\r\n  z_log_var <- encoded %>% layer_dense(units=latent_dim)\r\n\r\n  sampling <- function(args) {\r\n    z_mean <- args[[1]]\r\n    z_log_var <- args[[2]]\r\n    batch <- k_shape(z_mean)[1]\r\n    dim <- k_int_shape(z_mean)[2]\r\n    epsilon <- k_random_normal(shape=list(batch, dim))\r\n    z_mean + k_exp(z_log_var / 2) * epsilon\r\n  }\r\n\r\n  z <- layer_lambda(sampling, list(z_mean, z_log_var))\r\n\r\n  encoder <- keras_model(inputs=list(inputs, labels), outputs=list(z_mean, z_log_var, z))\r\n\r\n  # Decoder\r\n  decoder_input <- layer_input(shape=c(latent_dim + label_shape))\r\n\r\n  decoded <- decoder_input %>%\r\n    layer_dense(units=128, activation='relu') %>%\r\n    layer_dense(units=256, activation='relu') %>%\r\n    layer_dense(units=input_shape, activation='sigmoid')\r\n\r\n  decoder <- keras_model(inputs=decoder_input, outputs=decoded)\r\n\r\n  cvae_output <- decoder(layer_concatenate(list(z, labels)))\r\n\r\n  cvae <- keras_model(inputs=list(inputs, labels), outputs=cvae_output)\r\n\r\n  vae_loss <- function(x, x_decoded_mean) {\r\n    xent_loss <- input_shape * metrics_binary_crossentropy(x, x_decoded_mean)\r\n    kl_loss <- - 0.5 * k_mean(1 + z_log_var - k_square(z_mean) - k_exp(z_log_var), axis=-1)\r\n    xent_loss + kl_loss\r\n  }\r\n\r\n  cvae %>% compile(optimizer='rmsprop', loss=vae_loss)\r\n\r\n  # Train the model\r\n  cvae %>% fit(list(x_train, y_train), x_train, shuffle=TRUE, epochs=epochs, batch_size=batch_size)\r\n\r\n  return(list(encoder=encoder, decoder=decoder, cvae=cvae))\r\n}", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                    // With the default encoding_dims of c(128, 64, 32), the encoder stacks dense
                    // layers of 128, 64 and 32 units. rev(encoding_dims[-3]) gives c(64, 128), so
                    // the decoder goes 64, 128 and then back to ncol(data) with a sigmoid output.
                    // Training uses the data as its own target for 100 epochs in batches of 256.
                    // Only the encoder, from the input to the 32-unit layer, is returned.
                    case EncodedDataFunctions.fit_stae:
                        {
                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "\r\nfit_stae  <- function(data, encoding_dims=c(128, 64, 32)) {\r\n  input_dim <- ncol(data)\r\n\r\n  input_layer <- layer_input(shape = input_dim)\r\n\r\n  encoded <- input_layer\r\n  for (dim in encoding_dims) {\r\n    encoded <- encoded %>% layer_dense(units = dim, activation = 'relu')\r\n  }\r\n\r\n  decoded <- encoded\r\n  for (dim in rev(encoding_dims[-length(encoding_dims)])) {\r\n    decoded <- decoded %>% layer_dense(units = dim, activation = 'relu')\r\n  }\r\n  decoded <- decoded %>% layer_dense(units = input_dim, activation = 'sigmoid')\r\n\r\n  autoencoder <- keras_model(input_layer, decoded)\r\n\r\n  autoencoder %>% compile(optimizer = 'adadelta', loss = 'binary_crossentropy')\r\n\r\n  autoencoder %>% fit(data, data, epochs = 100, batch_size = 256, shuffle = TRUE)\r\n\r\n  encoder <- keras_model(input_layer, encoded)\r\n\r\n  return(encoder)\r\n}", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }                   
                    case EncodedDataFunctions.fit_edec:
                        {
                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }



                    
                    // Unlike fit_cvae, this variant takes a held-out x_test and passes it as
                    // validation_data, so the returned history records validation loss as well as
                    // training loss. It returns the trained model and that history as a named
                    // list.
                    case EncodedDataFunctions.fit_vae:
                        {
                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "\r\nfit_vae <- function(x_train, x_test, input_dim, intermediate_dim = 256, latent_dim = 2,\r\n                      batch_size = 100, epochs = 50) {\r\n\r\n  # Encoder\r\n  x <- layer_input(shape = c(input_dim))\r\n\r\n  h <- layer_dense(x, intermediate_dim, activation = \"relu\")\r\n\r\n  z_mean <- layer_dense(h, latent_dim)\r\n  z_log_var <- layer_dense(h, latent_dim)\r\n\r\n  sampling <- function(args) {\r\n    list(z_mean, z_log_var) %<-% args\r\n    epsilon <- k_random_normal(shape = nrow(z_mean), stddev = 1)\r\n    z_mean + k_exp(z_log_var / 2) * epsilon\r\n  }\r\n\r\n  z <- layer_lambda(sampling, output_shape = c(latent_dim))(list(z_mean, z_log_var))\r\n\r\n  # Decoder\r\n  decoder_h <- layer_dense(units = intermediate_dim, activation = \"relu\")\r\n  decoder_mean <- layer_dense(units = input_dim, activation = \"sigmoid\")\r\n\r\n  h_decoded <- decoder_h(z)\r\n  x_decoded_mean <- decoder_mean(h_decoded)\r\n\r\n  # VAE Model\r\n  vae <- keras_model(x, x_decoded_mean)\r\n\r\n  # Loss and Compilation\r\n  xent_loss <- input_dim * metrics_binary_crossentropy(x, x_decoded_mean)\r\n  kl_loss <- -0.5 * k_sum(1 + z_log_var - k_square(z_mean) - k_exp(z_log_var), axis = -1)\r\n  vae_loss <- k_mean(xent_loss + kl_loss)\r\n\r\n  vae %>% compile(optimizer = \"rmsprop\", loss = custom_loss(vae_loss))\r\n\r\n  # Train the VAE\r\n  history <- vae %>% fit(x_train, x_train, shuffle = TRUE, epochs = epochs, batch_size = batch_size,\r\n                         validation_data = list(x_test, x_test))\r\n\r\n  # Return the trained model and training history\r\n  return(list(model = vae, history = history))\r\n}", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                    case EncodedDataFunctions.train_vae:
                        {
                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                    case EncodedDataFunctions.fit_rbm:
                        {

                            MessageBox.Show("This method not implemented.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }
                    // The latent samples are standard normal draws laid out as n_samples rows.
                    // matrix() recycles condition_data to fill n_samples rows, so a single
                    // condition row is repeated once for each sample before both go to the model's
                    // decoder.
                    case EncodedDataFunctions.gen_SNP:
                        {
                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "\r\n\r\ngen_SNP <- function(cvae_model, condition_data, n_samples) {\r\n  # Generate latent samples from the normal distribution\r\n  z <- array(rnorm(n_samples * length(cvae_model$latent_dim)), dim = c(n_samples, length(cvae_model$latent_dim)))\r\n\r\n  # If the model expects a certain shape for the condition_data, reshape it.\r\n  # This can vary based on how your CVAE has been structured.\r\n  condition_data <- matrix(condition_data, ncol = ncol(cvae_model$condition_input), nrow = n_samples)\r\n\r\n  # Generate genotype samples using the decoder\r\n  generated_samples <- cvae_model$decoder(list(z, condition_data))\r\n\r\n  return(generated_samples)\r\n}", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                    // Runs the given autoencoder forward on data and returns its reconstruction,
                    // with no training step.
                    case EncodedDataFunctions.Predict:
                        {
                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "\r\n\r\nPredict <- function(autoencoder_model, data) {\r\n    reconstructed_data <- autoencoder_model %>% predict(data)\r\n  return(reconstructed_data)\r\n}", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Error: input data for clustering must be a matrix or data frame.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Handles clicks in the stratification list. Unlike the other two handlers, it casts the
        /// clicked value before validation, so the cast runs even when InitialValidation then stops
        /// the click.
        /// </summary>
        private void ddStratification__Clicked(object sender, ButtonClickHandlerArgs e)
        {
            StratificationFunctions function = (StratificationFunctions)e.FoundEntities;

            if (!InitialValidation(out string? args))
                return;
            try
            {
                // Every case wraps its own call in a try. The outer catch therefore only sees
                // exceptions thrown outside those inner blocks.
                switch (function)
                {
                    case StratificationFunctions.bclus:
                        {
                            // kmeans runs on each resampled set of rows. match(1:n_samples,
                            // bootstrap_rows) takes each original row's label from its first copy
                            // in the draw. A row that was not drawn gets NA, and isTRUE turns any
                            // comparison with NA into no match. Only pairs with j < k are visited,
                            // and both mirror cells are incremented.
                            try
                            {
                                // The result is an n by n symmetric matrix of the share of
                                // bootstraps in which two rows landed in the same cluster. A pair
                                // together in 40 of 100 runs gets 0.4. The diagonal stays 0. A row
                                // takes the cluster of its draws; a row not drawn is with none.
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "\r\n\r\n# Bootstrap clustering\r\nbclus <- function(data, n_clusters, n_bootstraps = 100) {\r\n  n_samples <- nrow(data)\r\n\r\n  # A matrix to store the co-clustering frequency of each pair of samples\r\n  co_cluster_matrix <- matrix(0, n_samples, n_samples)\r\n\r\n  for (i in 1:n_bootstraps) {\r\n    bootstrap_rows <- sample(1:n_samples, n_samples, replace = TRUE)\r\n    bootstrap_sample <- data[bootstrap_rows,]\r\n    cluster_assignments <- kmeans(bootstrap_sample, centers = n_clusters)$cluster[match(1:n_samples, bootstrap_rows)]\r\n\r\n    for (j in 1:(n_samples - 1)) {\r\n      for (k in (j + 1):n_samples) {\r\n        if (isTRUE(cluster_assignments[j] == cluster_assignments[k])) {\r\n          co_cluster_matrix[j, k] <- co_cluster_matrix[j, k] + 1\r\n          co_cluster_matrix[k, j] <- co_cluster_matrix[k, j] + 1\r\n        }\r\n      }\r\n    }\r\n  }\r\n\r\n  co_cluster_matrix <- co_cluster_matrix / n_bootstraps\r\n\r\n  return(co_cluster_matrix)\r\n}", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                    case StratificationFunctions.legclust:
                        {
                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                    case StratificationFunctions.ceclus:
                        {
                            // The script stops at once unless dataset is a matrix with at least
                            // two rows and one column. best_tau starts at -Inf, so the first
                            // finite tau computed always beats it and becomes the first stored
                            // best.
                            try
                            {
                                // ceclus calls calculate_tau at run time, which only the mclclus
                                // script defines, so that script must run first in the same
                                // session. Its dataset is what emb_data gives back. A candidate
                                // change is kept only if tau improves by more than the tolerance.
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "\r\n\r\n# embedded_features <- emb_data(trained_model, \"embedding_layer_name\", input_data)\r\n\r\n# Stochastic local search function for clustering\r\nceclus <- function(dataset, num_clusters = 2, max_iterations = 100, tolerance = 1e-6) {\r\n  if (!is.matrix(dataset) || nrow(dataset) < 2 || ncol(dataset) < 1) {\r\n    stop(\"Dataset must be a matrix with at least two rows and one column\")\r\n  }\r\n\r\n  n_samples <- nrow(dataset)\r\n  n_features <- ncol(dataset)\r\n\r\n  # Initialize random partitions\r\n  partition_X <- sample(1:num_clusters, n_samples, replace = TRUE)\r\n  partition_Y <- matrix(sample(1:num_clusters, n_samples * n_features, replace = TRUE), nrow = n_samples, ncol = n_features)\r\n\r\n  best_tau <- -Inf\r\n  best_partitions <- list(partition_X, partition_Y)\r\n\r\n  for (iteration in 1:max_iterations) {\r\n    # Optimize the partition of the objects, X\r\n    partition_X_candidate <- partition_X\r\n    for (i in 1:n_samples) {\r\n      partition_X_candidate[i] <- sample(1:num_clusters, 1)\r\n\r\n      # Calculate the contingency table for the new partition\r\n      contingency_table <- table(partition_X_candidate, unlist(partition_Y))\r\n\r\n      # Calculate tau\r\n      tau <- calculate_tau(contingency_table)\r\n\r\n      if (tau > best_tau + tolerance) {\r\n        best_tau <- tau\r\n        partition_X <- partition_X_candidate\r\n        best_partitions <- list(partition_X, partition_Y)\r\n      } else {\r\n        # Revert the change\r\n        partition_X_candidate[i] <- partition_X[i]\r\n      }\r\n    }\r\n\r\n    # Optimize each partition over each feature set, Yk\r\n    partition_Y_candidate <- partition_Y\r\n    for (k in 1:n_features) {\r\n      for (i in 1:n_samples) {\r\n        partition_Y_candidate[i, k] <- sample(1:num_clusters, 1)\r\n\r\n        # Calculate the contingency table for the new partition\r\n        contingency_table <- table(partition_X, unlist(partition_Y_candidate))\r\n\r\n        # Calculate tau\r\n        tau <- calculate_tau(contingency_table)\r\n\r\n        if (tau > best_tau + tolerance) {\r\n          best_tau <- tau\r\n          partition_Y <- partition_Y_candidate\r\n          best_partitions <- list(partition_X, partition_Y)\r\n        } else {\r\n          # Revert the change\r\n          partition_Y_candidate[i, k] <- partition_Y[i, k]\r\n        }\r\n      }\r\n    }\r\n  }\r\n\r\n  return (list(tau = best_tau, partitions = best_partitions))\r\n}", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                    // Besides fclus, this script defines preprocess_genotyped and
                    // preprocess_clinical. They fill missing values per column with the median or
                    // the mean and then standardise with scale(). The membership matrix u starts
                    // with random rows divided by their sums, so each row sums to 1. The loop ends
                    // after max_iter rounds, or sooner once no entry of u changes by tol or more.
                    // m must not be 1, because the exponent 1/(m-1) would divide by zero. max.col
                    // then picks each row's largest membership as its hard cluster.
                    case StratificationFunctions.fclus:
                        {
                            
                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "\r\n\r\n\r\nfclus <- function(data, n_clusters, m = 2, max_iter = 100, tol = 1e-6) {\r\n  n_samples <- nrow(data)\r\n  n_features <- ncol(data)\r\n\r\n  # Initialize the cluster centers randomly from the data points\r\n  centers <- data[sample(1:n_samples, n_clusters),, drop=FALSE]\r\n\r\n  # Initialize belief matrices\r\n  u <- matrix(runif(n_samples * n_clusters), nrow = n_samples)\r\n  u <- u / rowSums(u)\r\n\r\n  for (iteration in 1:max_iter) {\r\n    # Update cluster centers\r\n    um <- u^m\r\n    centers <- t(um) %*% data / colSums(um)\r\n\r\n    # Save old belief matrix\r\n    u_old <- u\r\n\r\n    # Update belief matrix\r\n    for (i in 1:n_samples) {\r\n      for (j in 1:n_clusters) {\r\n        sum_terms <- sum((sum((data[i,] - centers[j,])^2) / colSums((data[i,] - t(centers))^2))^(1/(m-1)))\r\n        u[i,j] <- 1 / (1 + sum_terms - 1)\r\n      }\r\n    }\r\n\r\n    # Normalize\r\n    u <- u / rowSums(u)\r\n\r\n    # Check for convergence\r\n    if (max(abs(u - u_old)) < tol) {\r\n      break\r\n    }\r\n  }\r\n\r\n  # Assign clusters\r\n  cluster_assignments <- max.col(u)\r\n\r\n  # Return cluster centers, belief matrix, and cluster assignments\r\n  return(list(centers = centers, belief_matrix = u, cluster_assignments = cluster_assignments))\r\n}\r\n\r\n# Preprocessing function for genotyped data\r\npreprocess_genotyped <- function(data) {\r\n  # Handle missing values: Simple imputation using median\r\n  for (i in 1:ncol(data)) {\r\n    data[is.na(data[, i]), i] <- median(data[, i], na.rm = TRUE)\r\n  }\r\n\r\n  # Normalization (assuming genotyped data might be continuous)\r\n  data <- scale(data)\r\n\r\n  return(data)\r\n}\r\n\r\n# Preprocessing function for clinical data\r\npreprocess_clinical <- function(data) {\r\n  # Handle missing values: Simple imputation using mean\r\n  for (i in 1:ncol(data)) {\r\n    data[is.na(data[, i]), i] <- mean(data[, i], na.rm = TRUE)\r\n  }\r\n\r\n  # Normalization\r\n  data <- scale(data)\r\n\r\n  return(data)\r\n}", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            break;
                        }
                    case StratificationFunctions.gecm:
                        {
                           

                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "\r\n\r\n\r\ngecm <- function(data, n_clusters, m = 2, max_iter = 100, tol = 1e-6) {\r\n  # Preprocess genotyped data\r\n  data <- preprocess_genotyped(data)\r\n\r\n  # The main clustering logic from evclus\r\n  # ... (the rest of your evclus code)\r\n}", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                    // mclclus divides by row sums so each row sums to 1. Each round squares the
                    // matrix, raises every entry to the power inflation and renormalises. With
                    // inflation 2, a row of [0.6, 0.4] becomes [0.36, 0.16], and dividing by 0.52
                    // gives about [0.692, 0.308]. Iteration stops once the matrix equals its own
                    // square within tol, and each row's cluster is the column of its largest
                    // entry. The script also defines calculate_tau, which returns twice the sum of
                    // pij*log(pij/(row share*column share)). For a 2x2 table [[2,0],[0,2]], each
                    // diagonal cell gives 0.5*log 2, so the result is about 1.386. Empty cells are
                    // skipped, which keeps log(0) out of the sum.
                    case StratificationFunctions.mclclus:
                        {
                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "\r\n\r\n# Markov clustering\r\nmclclus <- function(similarity_matrix, inflation = 2, max_iter = 100, tol = 1e-6) {\r\n  # Normalize the matrix to make it stochastic\r\n  mcl_matrix <- similarity_matrix / rowSums(similarity_matrix)\r\n\r\n  for (iteration in 1:max_iter) {\r\n    # Expansion\r\n    mcl_matrix <- mcl_matrix %*% mcl_matrix\r\n\r\n    # Inflation\r\n    mcl_matrix <- mcl_matrix^inflation\r\n    mcl_matrix <- mcl_matrix / rowSums(mcl_matrix)\r\n\r\n    # Convergence check\r\n    if (max(abs(mcl_matrix - mcl_matrix^2)) < tol) {\r\n      break\r\n    }\r\n  }\r\n\r\n  # Assign clusters\r\n  cluster_assignments <- apply(mcl_matrix, 1, which.max)\r\n\r\n  return(cluster_assignments)\r\n}\r\n\r\n\r\n# Function to calculate Goodman-Kruskal's tau\r\ncalculate_tau <- function(contingency_table) {\r\n  num_rows <- nrow(contingency_table)\r\n  num_cols <- ncol(contingency_table)\r\n  total_sum <- sum(contingency_table)\r\n\r\n  row_sums <- rowSums(contingency_table)\r\n  col_sums <- colSums(contingency_table)\r\n\r\n  sum_term <- 0\r\n  for (i in 1:num_rows) {\r\n    for (j in 1:num_cols) {\r\n      pij <- contingency_table[i, j] / total_sum\r\n      prod_margins <- (row_sums[i] * col_sums[j]) / (total_sum ^ 2)\r\n      if (pij > 0 && prod_margins > 0) {\r\n        sum_term <- sum_term + pij * log(pij / prod_margins)\r\n      }\r\n    }\r\n  }\r\n\r\n  return (2 * sum_term)\r\n}", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                    // R looks up fit_cvae, emb_data, gecm and ceclus only when Startfy runs, so
                    // those names must already be defined by then. A method other than "cvae"
                    // leaves compressed_data NULL. A clustering other than "gecm" or "ceclus"
                    // makes the function return NULL.
                    case StratificationFunctions.Startfy:
                        {
                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "\r\n      \r\n# Assuming we've already loaded required libraries and have defined all previously mentioned functions:\r\n\r\nStartfy <- function(data, method = \"cvae\", clustering = \"gecm\", ...){\r\n\r\n  # Step 1: Compression\r\n  compressed_data <- NULL\r\n\r\n  if(method == \"cvae\"){\r\n    cvae_model <- fit_cvae(data, ...) # ... can be parameters for fit_cvae function\r\n    compressed_data <- emb_data(cvae_model, data)\r\n  }\r\n  # You can add more methods here in the future if needed\r\n\r\n\r\n  # Step 2: Clustering\r\n  cluster_assignments <- NULL\r\n\r\n  if(clustering == \"gecm\"){\r\n    cluster_result <- gecm(compressed_data)\r\n    cluster_assignments <- cluster_result$cluster_assignments\r\n  } else if(clustering == \"ceclus\"){\r\n    cluster_result <- ceclus(compressed_data)\r\n    cluster_assignments <- cluster_result$cluster_assignments\r\n  }\r\n  # You can add more clustering methods here in the future if needed\r\n\r\n\r\n  # Step 3: Return cluster assignments for stratifying patients\r\n  return(cluster_assignments)\r\n}\r\n", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("R-Script file not exists. Choose the right file and try again", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Handles clicks in the information-theoretic list, following the same order as the
        /// compress handler: validate first, then cast, then dispatch.
        /// </summary>
        private void ddTheoretic__Clicked(object sender, ButtonClickHandlerArgs e)
        {
            if (!InitialValidation(out string? args))
                return;

            InformationTheoreticIndicesFunctions function = (InformationTheoreticIndicesFunctions)e.FoundEntities;
            try
            {
                switch (function)
                {
                    // The empirical mutual information of the two label vectors is divided by the
                    // larger of their two entropies, using the entropy package. Identical
                    // partitions give 1 and independent ones give 0. If both vectors hold a single
                    // cluster, both entropies are 0 and R returns NaN from 0/0.
                    case InformationTheoreticIndicesFunctions.mi_clus:
                        {
                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "\r\nmi_clus <- function(cluster_assignments1, cluster_assignments2) {\r\n  # Load the entropy package for mutual information computation\r\n  library(entropy)\r\n\r\n  mi <- mi.empirical(table(cluster_assignments1, cluster_assignments2))\r\n  max_entropy <- max(entropy.empirical(table(cluster_assignments1)), entropy.empirical(table(cluster_assignments2)))\r\n\r\n  nmi <- mi / max_entropy\r\n\r\n  return(nmi)\r\n}", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                    // The script loads the BDM package and returns BDM(data, normalize=TRUE)
                    // unchanged.
                    case InformationTheoreticIndicesFunctions.bdm_clus:
                        {
                            try
                            {
                                ShowOutput(function, RStreams.RunScriptByScript(tRScript.Text, "\r\n\r\n# Bdm_clus: Measuring BDM at level of individual class\r\nBdm_clus <- function(data) {\r\n  # Load the BDM package\r\n  library(BDM)\r\n\r\n  # Compute BDM\r\n  bdm_value <- BDM(data, normalize=TRUE)\r\n\r\n  return(bdm_value)\r\n}", args));
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            break;
                        }
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("R-Script file not exists. Choose the right file and try again", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
           
        }


        /// <summary>
        /// The dialog's filter, set in the designer, lists only *.exe files. Its result is the path
        /// that every click handler later passes to RunScriptByScript.
        /// </summary>
        private void tRScript_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                // Only an OK result replaces the path, so cancelling keeps the previous value.
                tRScript.Text = openFileDialog1.FileName;
            }

        }

        /// <summary>
        /// This handler is wired to EditValueChanged in the designer.
        /// </summary>
        private void tRScript_EditValueChanged(object sender, EventArgs e)
        {
            // Writes the path under the same "rScript" key that Form1_Load reads, so the most
            // recent path is restored at the next start.
            AppSettingsManager.UpdateAppSettings("", "rScript", tRScript.Text);
        }
    }
}
